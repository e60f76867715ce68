/*
 * Runs a character shop screen that keeps a coin balance in PlayerPrefs, lets players unlock
 * characters with coins and sells coin packs through Android in-app billing while showing AdMob
 * ads. At Start it shows a banner, reloads the coin total and every unlock flag from PlayerPrefs,
 * starts billing setup and syncs the Play and Buy objects to the saved flags. A coin pack is
 * credited only after billing reports a successful consume. The billing chain runs purchase, then
 * consume, then AddCoins. Each character purchase deducts its price, grants a 50 coin bonus, saves
 * the flag and loads that character's gameplay scene.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CoinDislay : MonoBehaviour {

	/// <summary>
	/// Product SKUs registered with billing in Init and matched in the purchase and consume
	/// switches; they grant 1000, 3000 and 9000 coins.
	/// </summary>
	public const string COINS_ITEM = "buy_character02";
	public const string COINS_BOOST = "buy_character03";
	public const string COINS_BOOST_LAGER = "buy_character04";
	public const string base64EncodedPublicKey = "YOUR_BASE64_ENCODED_PUBLIC_KEY";

//COINS
int Totalcoin = 0;
/// <summary>
/// Coin prices per character, ranging from 300 to 5000; each is compared against Totalcoin by its
/// matching BuyCharacter method.
/// </summary>
int _Character02_1 = 300;
int _Character02_2 = 700;
int _Character02 = 1000;
int _Character03_1 = 1500;
int _Character03_2 = 2000;
int _Character03_3 = 2500;
int _Character03 = 3000;
int _Character04_1 = 3500;
int _Character04_2 = 4000;
int _Character04 = 5000;

//TOTAL COIN
public Text TotalCoinTxt;

//BUY PLAYER 02
public GameObject Play02;
public GameObject Play02_1;
public GameObject Play02_2;
//BUY PLAYER 03
public GameObject Play03;
public GameObject Play03_1;
public GameObject Play03_2;
public GameObject Play03_3;
//BUY PLAYER 04
public GameObject Play04;
public GameObject Play04_1;
public GameObject Play04_2;
//CHARACTER GAMEOBJECT
public GameObject Buy02;
public GameObject Buy02_1;
public GameObject Buy02_2;
public GameObject Buy03;
public GameObject Buy03_1;
public GameObject Buy03_2;
public GameObject Buy03_3;
public GameObject Buy04;
public GameObject Buy04_1;
public GameObject Buy04_2;
public GameObject buy05;
public GameObject _BuyMoreCoin;
public GameObject _CharacterControl;
public GameObject TutorialBuyCoin;
//Check Buy Player
int Tutorial = 0;
/// <summary>
/// Unlock flags mirrored from PlayerPrefs keys of the same name; 1 means owned, 0 (also the default
/// for a missing key) means not owned.
/// </summary>
public int _checkBuy02 = 0;
public int _checkBuy02_1 = 0;
public int _checkBuy02_2 = 0;
public int _checkBuy03 = 0;
public int _checkBuy03_1 = 0;
public int _checkBuy03_2 = 0;
public int _checkBuy03_3 = 0;
public int _checkBuy04 = 0;
public int _checkBuy04_1 = 0;
public int _checkBuy04_2 = 0;

//IAP
public int width = 0;
public int height = 0;

private string InterstitialUnitId = "YOUR_INTERSTITIAL_UNIT_ID";
private string BannersUnitId = "YOUR_BANNER_UNIT_ID";

public GADBannerSize size = GADBannerSize.SMART_BANNER;
public TextAnchor anchor = TextAnchor.LowerCenter;


/// <summary>
/// Static, so these survive scene reloads and are shared by all instances; _isInited turns true
/// only after product details load successfully.
/// </summary>
private static bool _isInited = false;
/// <summary>
/// Guards Init so products and listeners are registered once per process, even if several instances
/// or scene reloads call Start.
/// </summary>
private static bool ListenersAdded = false;

/// <summary>
/// Points the ad controller at this screen's banner and interstitial unit ids, either by swapping
/// the id on an initialized controller or by initializing it with that id.
/// </summary>
void Awake() {
		if(AndroidAdMobController.instance.IsInited) {
			//just setting new unit id
			if(!AndroidAdMobController.instance.BannersUunitId.Equals(BannersUnitId)) {
				AndroidAdMobController.instance.SetBannersUnitID(BannersUnitId);
			}
		} else {
			AndroidAdMobController.instance.Init(BannersUnitId);
		}

		if(AndroidAdMobController.instance.IsInited) {
			//just setting new unit id
			if(!AndroidAdMobController.instance.InterstisialUnitId.Equals(InterstitialUnitId)) {
				AndroidAdMobController.instance.SetInterstisialsUnitID(InterstitialUnitId);
			}
		} else {
			AndroidAdMobController.instance.Init(InterstitialUnitId);
		}
}

	/// <summary>
	/// Reuses the banner registered under this scene and object key, or creates and registers one;
	/// setting ShowOnLoad covers a banner still loading, and Show runs only if it is loaded but not
	/// on screen.
	/// </summary>
	public void ShowBanner() {
		
		GoogleMobileAdBanner banner;
		if(registeredBanners.ContainsKey(sceneBannerId)) {
			banner = registeredBanners[sceneBannerId];
		} else {
			banner = AndroidAdMobController.instance.CreateAdBanner(anchor, size);
			registeredBanners.Add(sceneBannerId, banner);
		}
		
		banner.ShowOnLoad = true;
		if(banner.IsLoaded && !banner.IsOnScreen) {
			banner.Show();
		}
	}
	
	
	
	/// <summary>
	/// A loaded banner is hidden if visible; a banner still loading gets ShowOnLoad cleared
	/// instead, undoing the flag ShowBanner set.
	/// </summary>
	public void HideBanner() {
		if(registeredBanners.ContainsKey(sceneBannerId)) {
			GoogleMobileAdBanner banner =  registeredBanners[sceneBannerId];
			if(banner.IsLoaded) {
				if(banner.IsOnScreen) {
					banner.Hide();
				}
			} else {
				banner.ShowOnLoad = false;
			}
		}
	}


	/// <summary>
	/// Lazily created static registry, so a banner made in one scene can be found and reused when
	/// the same key comes up again.
	/// </summary>
	public static Dictionary<string, GoogleMobileAdBanner> registeredBanners {
		get {
			
			if(_registeredBanners == null) {
				_registeredBanners = new Dictionary<string, GoogleMobileAdBanner>();
			}
			return _registeredBanners;
		}
	}


	
	/// <summary>
	/// Key for the banner registry; for a level named menu and an object named Coins it yields
	/// menu_Coins.
	/// </summary>
	public  string sceneBannerId {
		get {
			return Application.loadedLevelName +"_" + gameObject.name;
		}
	}
	
	private static Dictionary<string, GoogleMobileAdBanner> _registeredBanners =  null;

/// <summary>
/// Starts the billing chain: register the three SKUs and listeners, then open the store;
/// OnBillingConnected continues it.
/// </summary>
void Init() {

	if(ListenersAdded) {
		return;
	}

	AndroidInAppPurchaseManager.instance.addProduct(COINS_ITEM);
	AndroidInAppPurchaseManager.instance.addProduct(COINS_BOOST);
	AndroidInAppPurchaseManager.instance.addProduct(COINS_BOOST_LAGER);


	//Event Initialization
	AndroidInAppPurchaseManager.instance.addEventListener("on_product_purchased", OnProductPurchased);
	AndroidInAppPurchaseManager.instance.addEventListener("on_product_consumed", OnProductConsumed);
	AndroidInAppPurchaseManager.instance.addEventListener("on_billing_setup_finished", OnBillingConnected);

	// Listeners are added before loadStore so the setup-finished event cannot arrive unheard.
	AndroidInAppPurchaseManager.instance.loadStore(base64EncodedPublicKey);

	ListenersAdded = true;
}

public void purchase(string SKU) {
	AndroidInAppPurchaseManager.instance.purchase(SKU);
}

public void consume(string SKU) {
	AndroidInAppPurchaseManager.instance.consume(SKU);
}



public static bool isInited {
	get {
		return _isInited;
	}
}

/// <summary>
/// Success forwards the purchase to be consumed; failure shows a native dialog with the response
/// code and message, and either way the result is logged.
/// </summary>
void OnProductPurchased(CEvent e) {

	BillingResult result = e.data as BillingResult;
	if(result.isSuccess) {
		OnProcessingPurchasedProduct(result.purchase);
	} else {

		AndroidMessage.Create("Product Purchase Failed", result.response.ToString() + " " + result.message);
	}
	
	Debug.Log("Purchased Responce: " + result.response.ToString() + " " + result.message);
}

/// <summary>
/// Coins are granted only on this success path, through OnProcessingConsumeProduct; a failed
/// consume shows a dialog and grants nothing.
/// </summary>
void OnProductConsumed(CEvent e) {

	BillingResult result = e.data as BillingResult;
	if(result.isSuccess) {
		OnProcessingConsumeProduct(result.purchase);
	} else {
		AndroidMessage.Create("Product Cousume Failed", result.response.ToString() + " " + result.message);
	}  	


	Debug.Log("Cousume Responce: " + result.response.ToString() + " " + result.message);
}

/// <summary>
/// Removes its own listener first so it handles setup only once; product retrieval is requested
/// only if the connection succeeded.
/// </summary>
void OnBillingConnected(CEvent e) {
	BillingResult result = e.data as BillingResult;
	AndroidInAppPurchaseManager.instance.removeEventListener("on_billing_setup_finished", OnBillingConnected);
	
	
	if(result.isSuccess) {
		//Store connection is Successful. Next we loading product and customer purchasing details
		AndroidInAppPurchaseManager.instance.addEventListener("on_retrieve_produc_finished", OnRetrieveProductsFinished);
		AndroidInAppPurchaseManager.instance.retrieveProducDetails();
	} 

	Debug.Log("Connection Responce: " + result.response.ToString() + " " + result.message);
}

/// <summary>
/// On success it consumes any owned coin SKUs and marks billing as initialized; on failure
/// _isInited stays false.
/// </summary>
void OnRetrieveProductsFinished(CEvent e) {
	BillingResult result = e.data as BillingResult;
	AndroidInAppPurchaseManager.instance.removeEventListener("on_retrieve_produc_finished", OnRetrieveProductsFinished);
	
	
	if(result.isSuccess) {
		UpdateStoreData();
		_isInited = true;
	}
}

/// <summary>
/// Consumes coin packs still in the inventory, so a purchase that was never consumed is credited
/// through OnProductConsumed at the next launch.
/// </summary>
void  UpdateStoreData() {

	if(AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(COINS_ITEM)) {
		consume(COINS_ITEM);
	}

	if(AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(COINS_BOOST)) {
		consume(COINS_BOOST);
	}

	if(AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(COINS_BOOST_LAGER)) {
		consume(COINS_BOOST_LAGER);
	}


}

/// <summary>
/// Consumes the purchased SKU right away so coin packs can be bought again; an unknown SKU falls
/// through with no action.
/// </summary>
void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase) {

	
	switch(purchase.SKU) {
	case COINS_ITEM:
				consume(COINS_ITEM);
				break; 
		case COINS_BOOST:
				consume(COINS_BOOST);
				break; 
		case COINS_BOOST_LAGER:
				consume(COINS_BOOST_LAGER);
				break; 
	}
}

/// <summary>
/// Maps a consumed SKU to its coin grant; for example a COINS_BOOST consume on a balance of 250
/// leaves 3250.
/// </summary>
public void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase) {
		switch(purchase.SKU) {
		case COINS_ITEM:
			AddCoins(1000);
				break; 
		case COINS_BOOST:
			AddCoins(3000);
		
				break; 
		case COINS_BOOST_LAGER:
				AddCoins(9000);
				
				break; 
	}
}

public void AddCoins(int AddingCoins)
{
	
	// Read-modify-write on the stored total with a default of 0; 250 plus 1000 stores 1250.
	PlayerPrefs.SetInt ("TotalCoins", PlayerPrefs.GetInt ("TotalCoins", 0) + AddingCoins);
	UpdateCoins ();
}
		 /// <summary>
		 /// Copies the stored total into the label and into Totalcoin, the cached value that every
		 /// BuyCharacter method compares against prices.
		 /// </summary>
		 public void UpdateCoins()
	{
		 TotalCoinTxt.text = string.Empty + PlayerPrefs.GetInt("TotalCoins");
		 Totalcoin = PlayerPrefs.GetInt ("TotalCoins");
	}

	void Start()
	{
		ShowBanner();

        AndroidAdMobController.instance.StartInterstitialAd ();
		print ("Show Banner Full");
		// Flags must be loaded before CheckBuyPlayer runs, because it reads only these fields.
		Totalcoin = PlayerPrefs.GetInt ("TotalCoins");
		_checkBuy02_1 = PlayerPrefs.GetInt ("_CheckBuy02_1");
		_checkBuy02_2 = PlayerPrefs.GetInt ("_CheckBuy02_2");
		_checkBuy02 = PlayerPrefs.GetInt ("_CheckBuy02");
		_checkBuy03 = PlayerPrefs.GetInt ("_CheckBuy03");
		_checkBuy03_1 = PlayerPrefs.GetInt ("_CheckBuy03_1");
		_checkBuy03_2 = PlayerPrefs.GetInt ("_CheckBuy03_2");
		_checkBuy03_3 = PlayerPrefs.GetInt ("_CheckBuy03_3");
		_checkBuy04 = PlayerPrefs.GetInt ("_CheckBuy04");
		_checkBuy04_1 = PlayerPrefs.GetInt ("_CheckBuy04_1");
		_checkBuy04_2 = PlayerPrefs.GetInt ("_CheckBuy04_2");
		// Billing setup starts here; coin pack buttons rely on the listeners it adds.
		Init();
		CheckBuyPlayer ();
		// A stored value of 1 means BuyMoreCoin was opened before, so the tutorial prompt stays
		// hidden.
		Tutorial = PlayerPrefs.GetInt ("Tutorial");
		if(Tutorial == 1)
		{
			TutorialBuyCoin.SetActive(false);
		}
	}
	/// <summary>
	/// Refreshes the label every frame, so coins added by billing callbacks appear without any
	/// other call.
	/// </summary>
	void Update()
	{
		print ("TotalCoin " + Totalcoin);
		UpdateCoins ();
	}

	/// <summary>
	/// For each flag set to 1 it shows the Play object and hides the Buy object; flags at 0 leave
	/// the scene's default state untouched.
	/// </summary>
	void CheckBuyPlayer()
	{
		if(_checkBuy02_1 == 1)
		{
			Play02_1.SetActive(true);
			Buy02_1.SetActive(false);
		}
		if(_checkBuy02_2 == 1)
		{
			Play02_2.SetActive(true);
			Buy02_2.SetActive(false);
		}
		if(_checkBuy02 == 1)
		{
			Play02.SetActive(true);
			Buy02.SetActive(false);
		}

		if(_checkBuy03_1 == 1)
		{
			Play03_1.SetActive(true);
			Buy03_1.SetActive(false);
		}
		if(_checkBuy03_2 == 1)
		{
			Play03_2.SetActive(true);
			Buy03_2.SetActive(false);
		}
		if(_checkBuy03_3 == 1)
		{
			Play03_3.SetActive(true);
			Buy03_3.SetActive(false);
		}
		if(_checkBuy03 == 1)
		{
			Play03.SetActive(true);
			Buy03.SetActive(false);
		}
		if(_checkBuy04 == 1)
		{
			Play04.SetActive(true);
			Buy04.SetActive(false);
		}
		if(_checkBuy04_1 == 1)
		{
			Play04_1.SetActive(true);
			Buy04_1.SetActive(false);
		}
		if(_checkBuy04_2 == 1)
		{
			Play04_2.SetActive(true);
			Buy04_2.SetActive(false);
		}
	}
	//MAIN DISLAY
	public void CancelBtn()
	{
		// Returns from the coin shop panel to character selection by swapping which of the two
		// panels is active.
		print ("Cancel Buy more Coin");
		_CharacterControl.SetActive(true);
		_BuyMoreCoin.SetActive(false);
	}

	
	public void PlayerGame(string sceneName)
	{
	// Reports the play achievement, then loads the requested scene and hides the banner.
	SA_Singleton<GooglePlayManager>.instance.reportAchievementById ("ACHIEVEMENT_ID_PLAY");
		Application.LoadLevel (sceneName);
		HideBanner();
	}

	public void BackMainMenu(string sceneName)
	{
		Application.LoadLevel (sceneName);
		HideBanner();
	}
	//GAMES SCENES
	public void BuyMoreCoin(){
		// Opens the coin shop panel and saves Tutorial as 1, so the tutorial prompt stays hidden
		// on later Starts.
		print ("Buy Buy More Coin");
		_CharacterControl.SetActive(false);
		_BuyMoreCoin.SetActive(true);
		TutorialBuyCoin.SetActive(false);
		Tutorial = 1;
		PlayerPrefs.SetInt ("Tutorial", Tutorial);
	}

	public void PlayerControl(){
		print ("Dislay Chose Player Control");
	}
	//BUY PLAYER 02
	public void BuyCharacter02_1()
	{
		// Shared pattern for every BuyCharacter method: an unowned character is bought if the
		// balance covers its price, a short balance opens the coin shop, and an owned character
		// loads its gameplay scene.
		print ("Buy Player 02_1");
		// With 500 coins and a price of 300, the balance drops to 200 and is saved before the
		// bonus below.
		if (Totalcoin >= _Character02_1 && _checkBuy02_1 == 0) {
			_checkBuy02_1 = 1;
			PlayerPrefs.SetInt ("_CheckBuy02_1", _checkBuy02_1);
			Totalcoin = Totalcoin - _Character02_1;
			PlayerPrefs.SetInt ("TotalCoins", Totalcoin);
			Play02_1.SetActive(true);
			Buy02_1.SetActive(false);
			SA_Singleton<GooglePlayManager>.instance.reportAchievementById ("ACHIEVEMENT_ID_BUY_CHARACTER");
			// Purchase bonus on top of the deduction: 200 becomes 250, and AddCoins also refreshes
			// the label.
			AddCoins(50);
		}else if (Totalcoin < _Character02_1 && _checkBuy02_1 == 0)  {
			// Runs only for unowned characters; an owned one skips both branches and goes straight
			// to its scene.
			print ("Lose Coin. Buy more coin");
			_CharacterControl.SetActive(false);
			_BuyMoreCoin.SetActive(true);
		}
		
		// Re-reads the stored total, so Totalcoin includes the 50 coin bonus.
		UpdateCoins ();
		// True both right after buying and when the character was already owned, so one tap buys
		// and plays.
		if (_checkBuy02_1 == 1) {
			print ("Buy 01");
			Application.LoadLevel ("gameplay 2_1");
			HideBanner();
		}
	}
	/// <summary>
	/// Same flow at a price of 700, saving _CheckBuy02_2 and loading gameplay 2_2.
	/// </summary>
	public void BuyCharacter02_2()
	{
		print ("Buy Player 02_2");
		if (Totalcoin >= _Character02_2 && _checkBuy02_2 == 0) {
			_checkBuy02_2 = 1;
			PlayerPrefs.SetInt ("_CheckBuy02_2", _checkBuy02_2);
			Totalcoin = Totalcoin - _Character02_2;
			PlayerPrefs.SetInt ("TotalCoins", Totalcoin);
			Play02_2.SetActive(true);
			Buy02_2.SetActive(false);
			SA_Singleton<GooglePlayManager>.instance.reportAchievementById ("ACHIEVEMENT_ID_BUY_CHARACTER");
			AddCoins(50);
		}else if (Totalcoin < _Character02_2 &&_checkBuy02_2 == 0) {
			print ("Lose Coin. Buy more coin");
			_CharacterControl.SetActive(false);
			_BuyMoreCoin.SetActive(true);
		}
		
		UpdateCoins ();
		if (_checkBuy02_2 == 1) {
			print ("Buy 01");
			Application.LoadLevel ("gameplay 2_2");
			HideBanner();
		}
	}

	/// <summary>
	/// Same flow at a price of 1000; with 1200 coins the balance ends at 250 after the bonus, and
	/// gameplay 2 loads.
	/// </summary>
	public void BuyCharacter02()
	{
		print ("Buy Player 02");
		if (Totalcoin >= _Character02 && _checkBuy02 == 0) {
			_checkBuy02 = 1;
			PlayerPrefs.SetInt ("_CheckBuy02", _checkBuy02);
			Totalcoin = Totalcoin - _Character02;
			PlayerPrefs.SetInt ("TotalCoins", Totalcoin);
			Play02.SetActive(true);
			Buy02.SetActive(false);
			SA_Singleton<GooglePlayManager>.instance.reportAchievementById ("ACHIEVEMENT_ID_BUY_CHARACTER");
			AddCoins(50);
		}else if (Totalcoin < _Character02 && _checkBuy02 == 0) {
			print ("Lose Coin. Buy more coin");
			_CharacterControl.SetActive(false);
			_BuyMoreCoin.SetActive(true);
		}
		
		UpdateCoins ();
		if (_checkBuy02 == 1) {
			print ("Buy 01");
			Application.LoadLevel ("gameplay 2");
			HideBanner();
		}
	}
	//BUY PLAYER 03
	public void BuyCharacter03()
	{
		// Same flow at a price of 3000, saving _CheckBuy03 and loading gameplay 3.
		print ("Buy Player 03");
		if (Totalcoin >= _Character03 && _checkBuy03 == 0) {
			_checkBuy03 = 1;
			PlayerPrefs.SetInt ("_CheckBuy03", _checkBuy03);
			Totalcoin = Totalcoin - _Character03;
			PlayerPrefs.SetInt ("TotalCoins", Totalcoin);
			Play03.SetActive(true);
			Buy03.SetActive(false);
			SA_Singleton<GooglePlayManager>.instance.reportAchievementById ("ACHIEVEMENT_ID_BUY_CHARACTER");
			AddCoins(50);
		}else if (Totalcoin < _Character03 && _checkBuy03 == 0) {
			print ("Lose Coin. Buy more coin");
			_CharacterControl.SetActive(false);
			_BuyMoreCoin.SetActive(true);
		}
		
		UpdateCoins ();
		if (_checkBuy03 == 1) {
			print ("Buy 01");
			Application.LoadLevel ("gameplay 3");
			HideBanner();
		}
	}

	
	/// <summary>
	/// Same flow at a price of 1500, loading gameplay 3_1 once owned.
	/// </summary>
	public void BuyCharacter03_1()
	{
		print ("Buy Player 03_1");
		if (Totalcoin >= _Character03_1 && _checkBuy03_1 == 0) {
			_checkBuy03_1 = 1;
			PlayerPrefs.SetInt ("_CheckBuy03_1", _checkBuy03_1);
			Totalcoin = Totalcoin - _Character03_1;
			PlayerPrefs.SetInt ("TotalCoins", Totalcoin);
			Play03_1.SetActive(true);
			Buy03_1.SetActive(false);
			SA_Singleton<GooglePlayManager>.instance.reportAchievementById ("ACHIEVEMENT_ID_BUY_CHARACTER");
			AddCoins(50);
		}else if (Totalcoin < _Character03_1 && _checkBuy03_1 == 0) {
			print ("Lose Coin. Buy more coin");
			_CharacterControl.SetActive(false);
			_BuyMoreCoin.SetActive(true);
		}
		
		UpdateCoins ();
		if (_checkBuy03_1 == 1) {
			print ("Buy 01");
			Application.LoadLevel ("gameplay 3_1");
			HideBanner();
		}
	}
	/// <summary>
	/// Same flow at a price of 2000, loading gameplay 3_2 once owned.
	/// </summary>
	public void BuyCharacter03_2()
	{
		print ("Buy Player 03_2");
		if (Totalcoin >= _Character03_2 && _checkBuy03_2 == 0) {
			_checkBuy03_2 = 1;
			PlayerPrefs.SetInt ("_CheckBuy03_2", _checkBuy03_2);
			Totalcoin = Totalcoin - _Character03_2;
			PlayerPrefs.SetInt ("TotalCoins", Totalcoin);
			Play03_2.SetActive(true);
			Buy03_2.SetActive(false);
			SA_Singleton<GooglePlayManager>.instance.reportAchievementById ("ACHIEVEMENT_ID_BUY_CHARACTER");
			AddCoins(50);
		}else if (Totalcoin < _Character03_2 && _checkBuy03_2 == 0) {
			print ("Lose Coin. Buy more coin");
			_CharacterControl.SetActive(false);
			_BuyMoreCoin.SetActive(true);
		}
		
		UpdateCoins ();
		if (_checkBuy03_2 == 1) {
			print ("Buy 01");
			Application.LoadLevel ("gameplay 3_2");
			HideBanner();
		}
	}
	/// <summary>
	/// Same flow at a price of 2500, loading gameplay 3_3 once owned.
	/// </summary>
	public void BuyCharacter03_3()
	{
		print ("Buy Player 03_3");
		if (Totalcoin >= _Character03_3 && _checkBuy03_3 == 0) {
			_checkBuy03_3 = 1;
			PlayerPrefs.SetInt ("_CheckBuy03_3", _checkBuy03_3);
			Totalcoin = Totalcoin - _Character03_3;
			PlayerPrefs.SetInt ("TotalCoins", Totalcoin);
			Play03_3.SetActive(true);
			Buy03_3.SetActive(false);
			SA_Singleton<GooglePlayManager>.instance.reportAchievementById ("ACHIEVEMENT_ID_BUY_CHARACTER");
			AddCoins(50);
		}else if (Totalcoin < _Character03_3 && _checkBuy03_3 == 0) {
			print ("Lose Coin. Buy more coin");
			_CharacterControl.SetActive(false);
			_BuyMoreCoin.SetActive(true);
		}
		
		UpdateCoins ();
		if (_checkBuy03_3 == 1) {
			print ("Buy 01");
			Application.LoadLevel ("gameplay 3_3");
			HideBanner();
		}
	}
	//BUY PLAYER 04
	public void BuyCharacter04()
	{
		// Same flow at the top price of 5000; with 4999 coins it opens the coin shop instead of
		// buying.
		print ("Buy Player 04");
		if (Totalcoin >= _Character04 && _checkBuy04 == 0) {
			_checkBuy04 = 1;
			PlayerPrefs.SetInt ("_CheckBuy04", _checkBuy04);
			Totalcoin = Totalcoin - _Character04;
			PlayerPrefs.SetInt ("TotalCoins", Totalcoin);
			Play04.SetActive(true);
			Buy04.SetActive(false);
			SA_Singleton<GooglePlayManager>.instance.reportAchievementById ("ACHIEVEMENT_ID_BUY_CHARACTER");
			AddCoins(50);
		}else if (Totalcoin < _Character04 && _checkBuy04 == 0) {
			print ("Lose Coin. Buy more coin");
			_CharacterControl.SetActive(false);
			_BuyMoreCoin.SetActive(true);
		}
		
		UpdateCoins ();
		if (_checkBuy04 == 1) {
			print ("Buy 01");
			Application.LoadLevel ("gameplay 4");
			HideBanner();
		}
	}
	
	/// <summary>
	/// Same flow at a price of 3500, loading gameplay 4_1 once owned.
	/// </summary>
	public void BuyCharacter04_1()
	{
		print ("Buy Player 04_1");
		if (Totalcoin >= _Character04_1 && _checkBuy04_1 == 0) {
			_checkBuy04_1 = 1;
			PlayerPrefs.SetInt ("_CheckBuy04_1", _checkBuy04_1);
			Totalcoin = Totalcoin - _Character04_1;
			PlayerPrefs.SetInt ("TotalCoins", Totalcoin);
			Play04_1.SetActive(true);
			Buy04_1.SetActive(false);
			SA_Singleton<GooglePlayManager>.instance.reportAchievementById ("ACHIEVEMENT_ID_BUY_CHARACTER");
			AddCoins(50);
		}else if (Totalcoin < _Character04_1 && _checkBuy04_1 == 0) {
			print ("Lose Coin. Buy more coin");
			_CharacterControl.SetActive(false);
			_BuyMoreCoin.SetActive(true);
		}
		
		UpdateCoins ();
		if (_checkBuy04_1 == 1) {
			print ("Buy 01");
			Application.LoadLevel ("gameplay 4_1");
			HideBanner();
		}
	}

	/// <summary>
	/// Same flow at a price of 4000, loading gameplay 4_2 once owned.
	/// </summary>
	public void BuyCharacter04_2()
	{
		print ("Buy Player 04_2");
		if (Totalcoin >= _Character04_2 && _checkBuy04_2 == 0) {
			_checkBuy04_2 = 1;
			PlayerPrefs.SetInt ("_CheckBuy04_2", _checkBuy04_2);
			Totalcoin = Totalcoin - _Character04_2;
			PlayerPrefs.SetInt ("TotalCoins", Totalcoin);
			Play04_2.SetActive(true);
			Buy04_2.SetActive(false);
			SA_Singleton<GooglePlayManager>.instance.reportAchievementById ("ACHIEVEMENT_ID_BUY_CHARACTER");
			AddCoins(50);
		}else if (Totalcoin < _Character04_2 && _checkBuy04_2 == 0)  {
			print ("Lose Coin. Buy more coin");
			_CharacterControl.SetActive(false);
			_BuyMoreCoin.SetActive(true);
		}
		
		UpdateCoins ();
		if (_checkBuy04_2 == 1) {
			print ("Buy 01");
			Application.LoadLevel ("gameplay 4_2");
			HideBanner();
		}
	}
	public void BuyCharacter05()
	{
		// Only logs; it changes no coins, flags or scenes.
		print ("Buy 05");
	}

	//BUY COIN
	public void BuyCoin099()
	{
		print ("Buy Coin 0.99");
		// Starts the purchase for the 1000 coin SKU; coins arrive later through
		// OnProductPurchased, consume and then OnProductConsumed.
		AndroidInAppPurchaseManager.instance.purchase(COINS_ITEM);
	}
	public void BuyCoin199()
	{
		print ("Buy Coin 1.99");
		// Requests the 3000 coin SKU through the same purchase and consume chain.
		AndroidInAppPurchaseManager.instance.purchase(COINS_BOOST);
	}
	public void BuyCoin499()
	{
		print ("Buy Coin 4.99");
		// Requests the 9000 coin SKU through the same purchase and consume chain.
		AndroidInAppPurchaseManager.instance.purchase(COINS_BOOST_LAGER);
	}
}
