/*
 * Tests that load the game's levels and drive them through Program.Run commands, then check engine
 * state, saved PlayerPrefs and the console log. xUnit builds a new GameTests for each test, so the
 * constructor gives every test the level builder and an empty save. Run sends the console to a
 * fresh writer, runs the commands in order and fails on any logged exception. Find, Hero, Text and
 * Coins read state afterwards. Engine, PlayerPrefs, player.health and scoreDisplayer.score are
 * static and shared, which is why the assembly attribute turns off parallel tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test drives the levels through the start's own commands, from an empty save.
public class GameTests {
	public GameTests() {
		// Every "load" command builds its level through Levels.Build.
		Engine.levelBuilder = Levels.Build;
		// PlayerPrefs.GetInt returns 0 for a missing key, so each test starts with no coins, no
		// best score and no bought characters.
		PlayerPrefs.DeleteAll();
	}

	// Returns what the game logged; the start prints a script's exception rather than stopping.
	static string Run(params string[] commands) {
		// A new writer per call means the returned log holds only this call's output, so a test
		// can check that a message was not printed.
		var log = new StringWriter();
		Console.SetOut(log);
		foreach (var command in commands) Program.Run(command);
		// The check runs after every command, so an exception from any earlier command still fails
		// the test.
		Assert.DoesNotContain("Exception: ", log.ToString());
		return log.ToString();
	}

	static GameObject Find(string name) {
		// Takes the last object in Engine.objects with that name, or null when there is none,
		// which the Assert.Null checks rely on.
		return Engine.objects.LastOrDefault(o => o.name == name);
	}

	static player Hero() {
		// This needs a level that has an object named "player".
		return Find("player").GetComponent<player>();
	}

	static string Text(string name) {
		return Find(name).GetComponent<TextMesh>().text;
	}

	static int Coins() {
		// Returns 0 until a test or the game saves a total, since the constructor wipes the save.
		return PlayerPrefs.GetInt("TotalCoins");
	}

	[Fact]
	public void MainMenuButtonsLoadTheirLevels() {
		// Each Run reloads mainMenu first, so every tap starts from the menu and not from the
		// level the last tap opened.
		Assert.Contains("achievement reported: YOUR_ACHIEVEMENT_ID", Run("load mainMenu", "tap play"));
		Assert.Equal("ChosePlayer", Application.loadedLevelName);
		Assert.DoesNotContain("achievement reported", Run("load mainMenu", "tap play1"));
		Assert.Equal("gameplay", Application.loadedLevelName);
		Run("load mainMenu", "tap play2");
		Assert.Equal("gameplay 2", Application.loadedLevelName);
		Assert.Contains("OpenURL https://play.google.com/", Run("load mainMenu", "tap more"));
		Assert.Contains("leaderboard shown", Run("load mainMenu", "tap leaderboard"));
		Assert.Equal("highScores", Application.loadedLevelName);
		Assert.Contains("achievements shown", Run("load mainMenu", "tap Achi"));
	}

	[Fact]
	public void EscapeTogglesTheExitMenu() {
		Run("load mainMenu", "key Escape");
		Assert.True(Find("ExitMenu").activeSelf);
		// A second Escape closes the menu it opened.
		Run("key Escape");
		Assert.False(Find("ExitMenu").activeSelf);
		Run("key Escape", "button CancelExitGame");
		Assert.False(Find("ExitMenu").activeSelf);
		Run("button ExitGame");
		Assert.True(Engine.quit);
		// Engine.quit is static and the constructor does not clear it, so it is reset here to keep
		// it out of later tests.
		Engine.quit = false;
		Run("load mainMenu", "tap exit");
		Assert.True(Engine.quit);
		Engine.quit = false;
	}

	[Fact]
	public void PingOfThisMachineConnectsToGooglePlay() {
		// The connection messages must appear within 2.1 seconds of the menu loading.
		var log = Run("load mainMenu", "wait 2.1");
		Assert.Contains("Internet is available! ;)", log);
		Assert.Contains("Google Play connect", log);
	}

	[Fact]
	public void BuyingACharacterNeedsItsFullPrice() {
		// 299 coins is one short: the buy fails, the total stays 299 and the coin shop opens. At
		// 300 the buy succeeds and leaves 50 saved.
		PlayerPrefs.SetInt("TotalCoins", 299);
		Run("load ChosePlayer", "button BuyCharacter02_1");
		Assert.Equal("299", Find("TotalCoinTxt").GetComponent<UnityEngine.UI.Text>().text);
		Assert.True(Find("_BuyMoreCoin").activeSelf);
		Assert.Equal("ChosePlayer", Application.loadedLevelName);

		PlayerPrefs.SetInt("TotalCoins", 300);
		var log = Run("load ChosePlayer", "button BuyCharacter02_1");
		Assert.Contains("ACHIEVEMENT_ID_BUY_CHARACTER", log);
		Assert.Equal("gameplay 2_1", Application.loadedLevelName);
		Assert.Equal(50, Coins());

		// Once bought, the character shows Play instead of Buy, and the same button starts its
		// level without taking any coins.
		Run("load ChosePlayer");
		Assert.True(Find("Play02_1").activeSelf);
		Assert.False(Find("Buy02_1").activeSelf);
		Run("button BuyCharacter02_1");
		Assert.Equal("gameplay 2_1", Application.loadedLevelName);
		Assert.Equal(50, Coins());
	}

	[Fact]
	public void ShopPanelsTutorialAndBanner() {
		// The coin shop replaces the character panel, and CancelBtn swaps them back.
		Run("load ChosePlayer", "button BuyMoreCoin");
		Assert.False(Find("_CharacterControl").activeSelf);
		Assert.True(Find("_BuyMoreCoin").activeSelf);
		Assert.False(Find("TutorialBuyCoin").activeSelf);
		Run("button CancelBtn");
		Assert.True(Find("_CharacterControl").activeSelf);
		Assert.False(Find("_BuyMoreCoin").activeSelf);

		Run("load ChosePlayer");
		Assert.False(Find("TutorialBuyCoin").activeSelf);
		// The banner stays on screen while ChosePlayer is open and is hidden once another level
		// loads.
		var banner = CoinDislay.registeredBanners["ChosePlayer_CoinDislay"];
		Assert.True(banner.IsOnScreen);
		Run("button PlayerGame gameplay 3");
		Assert.Equal("gameplay 3", Application.loadedLevelName);
		Assert.False(banner.IsOnScreen);
		Run("load ChosePlayer", "button BackMainMenu mainMenu");
		Assert.Equal("mainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void CoinPacksGoThroughBilling() {
		// The store starts once a run; start it anew, with a pack bought earlier and not yet consumed.
		typeof(CoinDislay).GetField("ListenersAdded", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		// Clearing the cached instance makes the next instance access create a new store.
		typeof(SA_Singleton<AndroidInAppPurchaseManager>).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		var store = AndroidInAppPurchaseManager.instance;
		// A pack that is marked paid and purchased before the level loads is credited on load,
		// giving 1000 coins.
		store.markPaid(CoinDislay.COINS_ITEM);
		store.purchase(CoinDislay.COINS_ITEM);
		Run("load ChosePlayer");
		Assert.Equal(1000, Coins());

		// Without markPaid the purchase fails and the total stays at 1000.
		Assert.Contains("Product Purchase Failed", Run("button BuyCoin199"));
		Assert.Equal(1000, Coins());
		store.markPaid(CoinDislay.COINS_BOOST_LAGER);
		Run("button BuyCoin499");
		Assert.Equal(10000, Coins());
		Assert.Equal("10000", Find("TotalCoinTxt").GetComponent<UnityEngine.UI.Text>().text);
	}

	[Fact]
	public void PlayerJumpsCountsCoinsAndAShieldTakesOneHit() {
		// A short wait lets the player start its run animation before the jump.
		Run("load gameplay", "wait 0.1");
		var hero = Hero();
		Assert.StartsWith("runTextures", hero.renderer.material.mainTexture.name);
		Run("key Space", "key Space");
		Assert.False(hero.isLeft);
		Assert.StartsWith("jumpTextures", hero.renderer.material.mainTexture.name);
		Run("wait 1");
		// One second after the double jump the player has reached x = 10. A tap then turns it back
		// to the left.
		Assert.Equal(10, hero.transform.position.x);
		Run("tap player");
		Assert.True(hero.isLeft);

		Run("wait 1", "hit coin", "hit coin");
		Assert.Equal(": 2", hero.myText.text);
		// The shield takes the squirrel's hit: health drops only to 1 and the shield turns off.
		// The tree then brings health to 0.
		Run("hit shield");
		Assert.True(hero.shiledRender.enabled);
		Run("hit squaril");
		Assert.Equal(1, player.health);
		Assert.False(hero.shiledRender.enabled);
		Run("hit tree");
		Assert.Equal(0, player.health);
	}

	[Fact]
	public void EnemiesDieMidJumpAndKillOnTheWall() {
		// Starting at 10 coins, the single coin picked up before death makes the saved total 11.
		PlayerPrefs.SetInt("TotalCoins", 10);
		// A bee hit during a jump costs no health and leaves a particle effect.
		Run("load gameplay", "key Space", "hit bee");
		Assert.Equal(1, player.health);
		Assert.NotNull(Find("particleEfects1(Clone)"));

		// The end menu is not shown 0.9 s after death but is shown by 1.1 s, together with an
		// interstitial ad. Two seconds later the player is hidden and scrolling has stopped.
		var log = Run("wait 1", "hit coin", "hit squaril", "hit tree", "wait 0.9");
		Assert.Equal(0, player.health);
		Assert.Null(Find("playAgainMenu(Clone)"));
		log = Run("wait 0.2");
		Assert.NotNull(Find("playAgainMenu(Clone)"));
		Assert.Contains("interstitial ad for YOUR_ADMOB_INTERSTITIAL_UNIT_ID", log);
		Assert.Equal(11, Coins());
		Assert.Equal(20, staticSpeed.scrollingSpeed.y);
		Run("wait 2");
		Assert.False(Hero().renderer.enabled);
		Assert.Equal(0, staticSpeed.scrollingSpeed.y);

		// The tutorial stays hidden once a run has been played earlier in the same save.
		Run("load gameplay");
		Assert.False(Find("Tutorial").activeSelf);
	}

	[Fact]
	public void ClimbersAndTreesHurtEvenMidJump() {
		// Unlike the bee, these enemies take health to 0 even during a jump.
		foreach (var enemy in new[] { "Climbing", "tree" }) {
			Run("load gameplay", "key Space", "hit " + enemy);
			Assert.Equal(0, player.health);
		}
	}

	[Fact]
	public void TwoKillsOfOneKindStartPowerMode() {
		// One kill each of two kinds leaves powerCount at 0 with powerColor[1] as tint. A second
		// shuriken kill starts power mode at double time scale with the grayscale camera.
		Run("load gameplay", "key Space", "hit bee", "hit ninjaShuriken");
		var hero = Hero();
		Assert.Equal(0, hero.powerCount);
		Assert.Equal(hero.powerColor[1], hero.powerUIbackGroundMaterial.GetColor("_TintColor"));

		Run("hit ninjaShuriken");
		Assert.Equal(2, Time.timeScale);
		Assert.True(Find("Main Camera").GetComponent<GrayscaleEffect>().enabled);
		Assert.All(hero.powerRenderers, r => Assert.True(r.enabled));
		Assert.StartsWith("powerAnimationTextures3", hero.renderer.material.mainTexture.name);
		// Power mode is still on after 9.5 s and has ended after 10.5 s, which restores time scale
		// 1 and hides the power renderers.
		Run("wait 9.5");
		Assert.Equal(2, hero.powerCount);
		Run("wait 1");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, hero.powerCount);
		Assert.False(Find("Main Camera").GetComponent<GrayscaleEffect>().enabled);
		Assert.All(hero.powerRenderers, r => Assert.False(r.enabled));
	}

	[Fact]
	public void ScoreRisesThenPaysMilestonesOnce() {
		// About 10 points per second: after 1 s the score lies between 9.5 and 10.5, and the text
		// shows it rounded.
		Run("load gameplay", "wait 1");
		Assert.InRange(scoreDisplayer.score, 9.5f, 10.5f);
		Assert.Equal(Mathf.Round(scoreDisplayer.score).ToString(), Text("scoreDisplayer"));

		// From 1600 a death submits the score exactly once, reports the 1500 achievement but not
		// the 3000 one, and pays 150 coins. From 3000 the total reaches 350.
		scoreDisplayer.score = 1600;
		var log = Run("hit bee", "wait 3");
		Assert.Single(log.Split('\n'), l => l.StartsWith("score submitted: 1600"));
		Assert.Contains("ACHIEVEMENT_1500_ID_PLACEHOLDER", log);
		Assert.DoesNotContain("ACHIEVEMENT_3000_ID_PLACEHOLDER", log);
		Assert.Equal(150, Coins());
		Assert.Null(Find("scoreDisplayer"));

		Run("load gameplay");
		scoreDisplayer.score = 3000;
		Run("hit bee", "wait 3");
		Assert.Equal(350, Coins());
	}

	[Fact]
	public void EnemiesAndCoinsScrollAndLeaveView() {
		// A coin at y 20 has fallen below 5 after 0.85 s, and by then the climber has thrown a
		// shuriken. Both are gone 3 s later, the shuriken at (-16, -16, -5), and it is gone one
		// second after that.
		Run("load gameplay", "spawn coin 0 20", "spawn Climbing 12 20", "wait 0.85");
		var coin = Find("coin(Clone)");
		Assert.True(coin.transform.position.y < 5);
		var star = Find("ninjaShuriken(Clone)");
		Assert.NotNull(star);
		Run("wait 3");
		Assert.DoesNotContain(coin, Engine.objects);
		Assert.DoesNotContain(Find("Climbing(Clone)"), Engine.objects);
		Assert.Equal(new Vector3(-16, -16, -5), star.transform.position);
		Run("wait 1");
		Assert.DoesNotContain(star, Engine.objects);
	}

	[Fact]
	public void StarsFollowTheScore() {
		// The shuriken's first step is speed/30, so for score 500 it moves 40/30 ≈ 1.333 units.
		// Above 500 a climber throws two shurikens within 1.3 s instead of one.
		foreach (var (score, speed) in new[] { (100f, 30f), (500f, 40f), (501f, 50f) }) {
			Run("load gameplay");
			scoreDisplayer.score = score;
			Run("spawn ninjaShuriken 12 0");
			Assert.Equal(speed / 30, (Find("ninjaShuriken(Clone)").transform.position - new Vector3(12, 0, 0)).magnitude, 3);
		}
		foreach (var (score, stars) in new[] { (500f, 1), (501f, 2) }) {
			Run("load gameplay");
			scoreDisplayer.score = score;
			Run("spawn Climbing 12 20", "wait 1.3");
			Assert.Equal(stars, Engine.objects.Count(o => o.name == "ninjaShuriken(Clone)"));
		}
	}

	[Fact]
	public void EndMenuKeepsTheBestAndReplays() {
		// With score 40 and one coin, the end menu shows best and height as 40. Replaying with 10
		// keeps the best at 40 under the key "gameplay 2bestScore".
		Run("load gameplay 2", "hit coin");
		scoreDisplayer.score = 40;
		Run("hit tree", "wait 1.1");
		Assert.Equal("Best      :  40", Text("bestScoreTxtMesh"));
		Assert.Equal("Height    :  40", Text("currentScoreTxtMesh"));
		Assert.Equal("                    :  1", Text("CoinTxtMesh"));
		Assert.Equal("TotalCoin :  1", Text("TotalCoinTxtMesh"));

		Run("tap play");
		Assert.Equal("gameplay 2", Application.loadedLevelName);
		Assert.Equal(-20, staticSpeed.scrollingSpeed.y);
		scoreDisplayer.score = 10;
		Run("hit tree", "wait 1.1");
		Assert.Equal("Best      :  40", Text("bestScoreTxtMesh"));
		Assert.Equal(40, PlayerPrefs.GetFloat("gameplay 2bestScore"));

		// Space brings no end menu back, and later deaths lead from Menu to ChosePlayer and from
		// leader to highScores.
		Run("key Space");
		Assert.Null(Find("playAgainMenu(Clone)"));
		Run("hit tree", "wait 1.1", "tap Menu");
		Assert.Equal("ChosePlayer", Application.loadedLevelName);
		Run("load gameplay", "hit tree", "wait 1.1", "tap leader");
		Assert.Equal("highScores", Application.loadedLevelName);
	}
}
