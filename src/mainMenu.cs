/*
 * Drives the main menu. Each mouse-button release becomes a camera raycast, and the name of the
 * hit collider picks a scene load, the store page, quit, or a Google Play screen. Escape toggles
 * the exit panel. Start runs a network check that starts a Ping only on a local-area connection.
 * Update then polls that ping each frame: it calls InternetAvailable (which connects to Google
 * Play) when the ping completes, or InternetIsNotAvailable after waitingTime seconds. In both
 * cases it clears the ping, so the result is handled once.
 */
using UnityEngine;
using System;
using System.Linq;
public class mainMenu : MonoBehaviour {
	#region ping
	const bool allowCarrierDataNetwork = false;
	public string pingAddress = "8.8.8.8"; // by default Google Public DNS server
	const float waitingTime = 2.0f; 
	Ping ping;
	float pingStartTime;
	#endregion
	const String LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";
	public GameObject ExitMenu;
	public bool _checkExitMenu;
	public RaycastHit hit;
	public String url;
	public Camera cam;
	public Material playMaterial;
	public Texture loading;
	public Texture playTex;
	private void CheckNetwork() {
		NetworkReachability reachability = Application.internetReachability;
		bool inetAvailable;
		// Only a local-area connection counts as online; carrier data and no connection both skip
		// the ping.
		switch (reachability) {
		case NetworkReachability.ReachableViaLocalAreaNetwork:
			inetAvailable = true;
			break;
		case NetworkReachability.ReachableViaCarrierDataNetwork:
			inetAvailable = false;
			break;
		default:
			inetAvailable = false;
			break;
		}
		if(!inetAvailable) {
			InternetIsNotAvailable();
			return;
		}
        ping = new Ping(pingAddress);
        pingStartTime = Time.time;
    }
    private void InternetIsNotAvailable() {
        Debug.Log("No Internet :(");
    }
    private void InternetAvailable() {
        Debug.Log("Internet is available! ;)");
        SA_Singleton<GooglePlayConnection>.instance.connect();
    }
	// Use this for initialization
	void Start () {
		playMaterial.mainTexture = playTex;
        CheckNetwork();

    }
    void OnPlayerConnected() {
        SA_StatusBar.text = "Player Connected";
    }
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyUp(KeyCode.Mouse0)) {
			control(Input.mousePosition);
		}
		// Only one branch runs per release, so a single Escape press flips the panel once instead
		// of opening and closing it in the same frame.
		if (Input.GetKeyUp(KeyCode.Escape)&&_checkExitMenu==false) {
			ExitMenu.SetActive(true);
			_checkExitMenu =true;
		}
		else if(Input.GetKeyUp(KeyCode.Escape) && _checkExitMenu==true) {
			ExitMenu.SetActive(false);
			_checkExitMenu=false;
		}
        if (ping != null) {
            // stopCheck stays true unless the ping is still pending inside the 2 s window. For
            // example, not done at 1.5 s means keep waiting, while not done at 2.1 s reports no
            // internet.
            bool stopCheck = true;

            if (ping.isDone) {
                InternetAvailable();
            } else if (Time.time - pingStartTime < waitingTime) {
                stopCheck = false;
            } else {
                InternetIsNotAvailable();
            }

            if (stopCheck) {
                ping = null;
            }
        }
    }
	public void ExitGame() {
		Application.Quit();
	}
	public void CancelExitGame() {
		ExitMenu.SetActive(false);
		_checkExitMenu = false;
	}
	private void control(Vector3 Position) {
		Ray ray = cam.ScreenPointToRay(Position);
		// The ray reaches 5000 units; a click that hits nothing does nothing.
		if(Physics.Raycast(ray,out hit, 5000)) {
			// Buttons are matched by substring of the collider name; "play1" and "play2" are kept
			// out of the "play" branch.
			string objName =hit.collider.name;
			Debug.Log("hitedname is " +objName);
			if(objName.Contains("play") && !objName.Contains("play1") && !objName.Contains("play2")) {
				playMaterial.mainTexture = loading;
				 Application.LoadLevel("ChosePlayer");
                 reportAchievement();

            }else if(objName.Contains("more")) {
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Games");
			}
			// These are separate ifs, so a name containing several keywords triggers every
			// matching action in this order.
			if(objName.Contains("exit")) {
				Application.Quit();
			}
			if(objName.Contains("leaderboard")) {
				SA_Singleton<GooglePlayManager>.instance.showLeaderBoardById(LEADERBOARD_ID);
				Application.LoadLevel("highScores");
			}
			if(objName.Contains("Achi")) {
				SA_Singleton<GooglePlayManager>.instance.showAchievementsUI();
			}
			if(objName.Contains("play1")) {
				Application.LoadLevel("gameplay");

			}
			if(objName.Contains("play2")) {
				Application.LoadLevel("gameplay 2");

			}
		}
	}
private void reportAchievement() {
    SA_Singleton<GooglePlayManager>.instance.reportAchievementById("YOUR_ACHIEVEMENT_ID");
    SA_StatusBar.text = "Complete Play Achievement...";
}
}
