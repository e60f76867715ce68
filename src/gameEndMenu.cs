/*
 * Runs the end-of-round screen: it shows an ad banner, reads stored coin counts and this scene's
 * best score, saves a new best if the round beat it, and fills four text meshes. Banners sit in a
 * static dictionary keyed by scene and object name, so returning to this screen reuses its banner.
 * Clicks are raycast from the main camera, and the hit collider's name picks restart, menu or high
 * scores, hiding the banner first. Awake runs before Start, so the ad controller is set up before
 * ShowBanner asks it for a banner.
 */
using UnityEngine;
using System.Collections.Generic;

public class gameEndMenu : MonoBehaviour {

	public TextMesh bestScoreTxtMesh;
	public TextMesh currentScoreTxtMesh;
	public TextMesh CoinTxtMesh;
	public TextMesh TotalCoinTxtMesh;
	
	private float bestScore;
	private int coin;
	private int totalcoin;
	public RaycastHit hit;
	
	
	// banner.......................
	private string BannersUnitId = "ca-app-pub-0000000000000000/0000000000";
	
	public GADBannerSize size = GADBannerSize.SMART_BANNER;
	public TextAnchor anchor = TextAnchor.LowerCenter;
	
	
	static private Dictionary<string, GoogleMobileAdBanner> _registeredBanners = null;
	
	// Use this for initialization
	void Start () {
		ShowBanner();
		coin = PlayerPrefs.GetInt("CoinEnd");
		totalcoin = PlayerPrefs.GetInt("TotalCoins");
		bestScore = PlayerPrefs.GetFloat( Application.loadedLevelName+ "bestScore");
		// The best score is kept per scene under the scene name plus "bestScore", and a missing
		// key reads as 0. Example: stored 40 and round 55 means 55 is saved and shown.
		if (bestScore < scoreDisplayer.score) {
			PlayerPrefs.SetFloat( Application.loadedLevelName+ "bestScore",scoreDisplayer.score);
			bestScore = PlayerPrefs.GetFloat(Application.loadedLevelName+ "bestScore");
			}
		bestScoreTxtMesh.text = "Best      :  " +Mathf.RoundToInt(bestScore);
		currentScoreTxtMesh.text="Height    :  "+Mathf.RoundToInt ( scoreDisplayer.score);
		CoinTxtMesh.text="                    :  "+(coin );
		TotalCoinTxtMesh.text="TotalCoin :  "+(totalcoin );
	}
	
	void Awake() {
		// An already set up controller only gets its unit id replaced when it differs; otherwise
		// Init is called with it.
		if (SA_Singleton<AndroidAdMobController>.instance.IsInited) {
			if (!SA_Singleton<AndroidAdMobController>.instance.BannersUunitId.Equals(BannersUnitId)) {
				SA_Singleton<AndroidAdMobController>.instance.SetBannersUnitID(BannersUnitId);
			}
		} else {
			SA_Singleton<AndroidAdMobController>.instance.Init(BannersUnitId);
		}
	}
	
	public void ShowBanner() {
		GoogleMobileAdBanner banner;
		if (registeredBanners.ContainsKey(sceneBannerId)) {
			banner = registeredBanners[sceneBannerId];
		} else {
			banner = SA_Singleton<AndroidAdMobController>.instance.CreateAdBanner(anchor, size);
			registeredBanners.Add(sceneBannerId, banner);
		}
		
		// A banner that is still loading shows once it loads.
		banner.ShowOnLoad = true;
		// A loaded banner that is off screen is shown now; otherwise ShowOnLoad shows it when
		// loading finishes.
		if (banner.IsLoaded && !banner.IsOnScreen) {
			banner.Show();
		}
	}
	
	public void HideBanner() {
		if (registeredBanners.ContainsKey(sceneBannerId)) {
			GoogleMobileAdBanner banner = registeredBanners[sceneBannerId];
			// A banner still loading has ShowOnLoad cleared, so it stays hidden when it arrives.
			if (banner.IsLoaded) {
				if (banner.IsOnScreen) {
					banner.Hide();
				}
			} else {
				banner.ShowOnLoad = false;
			}
		}
	}
	
	static public Dictionary<string, GoogleMobileAdBanner> registeredBanners {
		get {
			// The dictionary is created on first use and is shared by every instance.
			if (_registeredBanners == null) {
				_registeredBanners = new Dictionary<string, GoogleMobileAdBanner>();
			}
			return _registeredBanners;
		}
	}
	
	public string sceneBannerId {
		get {
			// Example: scene "Level1" with object "EndMenu" gives "Level1_EndMenu".
			return Application.loadedLevelName + "_" + this.gameObject.name;
		}
	}
	
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Mouse0))
		{
			control(Input.mousePosition);
		}
		
		if (Input.GetKeyDown(KeyCode.Space)){
			PlayerPrefs.SetFloat("score",Mathf.RoundToInt (scoreDisplayer.score));
			PlayerPrefs.SetFloat("bestScore", Mathf.RoundToInt (bestScore));
			Application.LoadLevel(Application.loadedLevelName);
		}
	}
	
	void control( Vector3 position)
	{
		Ray ray = Camera.main.ScreenPointToRay(position);
		
		// Only colliders within 500 units count, and names are matched by substring, so
		// "playButton" counts as play.
		if (Physics.Raycast(ray, out hit, 500.0f)){
			string hitName=hit.collider.name;
			if(hitName.Contains("play"))
			{
				HideBanner();
				PlayerPrefs.SetFloat("score",Mathf.RoundToInt (scoreDisplayer.score));
				PlayerPrefs.SetFloat("bestScore", Mathf.RoundToInt (bestScore));
				Application.LoadLevel(Application.loadedLevelName);
			}
			else if(hitName.Contains("Menu")){
				HideBanner();
				Application.LoadLevel("ChosePlayer");
				
			}
			// This test is a separate if, so a name containing both "play" and "leader" runs both
			// branches.
			if(hitName.Contains ("leader"))
			{
				HideBanner();
				PlayerPrefs.SetFloat("score",Mathf.RoundToInt (scoreDisplayer.score));
				PlayerPrefs.SetFloat("bestScore", Mathf.RoundToInt (bestScore));
				Application.LoadLevel("highScores");
			}	
		}
		
	}

}
