/*
 * Builds a score on a fixed 0.05-second timer, scaled by player.health, and shows it rounded on a
 * TextMesh. Once health is exactly zero, each tick slides the text sideways and checks the score
 * against the high score and three achievement thresholds. Achievement flags are saved in
 * PlayerPrefs and reloaded in Start, so each threshold reports and pays coins once. The static
 * score is reset in Start and read by other classes.
 */
using UnionAssets.FLE;
using UnityEngine;

public class scoreDisplayer : MonoBehaviour {
	
	private const string LEADERBOARD_ID = "LEADERBOARD_ID_PLACEHOLDER"; 
	private const float TICK = 0.05f;

    public TextMesh myText;
	
    private int _check500Score;
    private int _check1500Score;
    private int _check3000Score;
    public int highScore;

    public static float score;
    public float incrementSpeed;

    // Use this for initialization
    void Start () {
        score = 0;
        myText = GetComponent<TextMesh>();
        // Called by name, so renaming Updates silently stops scoring.
        InvokeRepeating("Updates",0.0f, TICK);
        _check500Score = PlayerPrefs.GetInt("_check500Score");
        _check1500Score = PlayerPrefs.GetInt("_check1500Score");
        _check3000Score = PlayerPrefs.GetInt("_check3000Score");
    }
	
    void Updates () {
        // Negative health halts both scoring and the end-of-run handling below.
        if (player.health < 0)
        {
            return;
        }
        // Gain scales with health, so health 0 adds nothing. Example: incrementSpeed 10, tick
        // 0.05, health 1 gives 0.5.
        score += incrementSpeed * TICK * player.health;
        myText.text = "" + Mathf.Round(score);
        // This runs every tick while health stays zero, so CheckHighScore repeats; score no longer
        // grows, so the checks below fire only once.
        if (player.health == 0)
        {
            // 40 * 0.05 moves the text 2 units on x per tick, 40 units per second.
            transform.Translate(TICK*40,0,0);
            CheckHighScore();
        }
    }

    public void CheckHighScore()
    {
        // The cast truncates, so a score of 499.9 counts as 499 here, while the thresholds below
        // compare the unrounded float.
        if ((int)score > highScore)
        {
            highScore = (int)score;

            GooglePlayManager.instance.submitScoreById(LEADERBOARD_ID, highScore);

            print("Score " + highScore);
        }

        // A flag of 0 means not yet earned; it is set and saved before reporting so later ticks
        // skip it.
        if (score >= 500 && _check500Score == 0)
        {
            _check500Score = 1;
            PlayerPrefs.SetInt("_check500Score", _check500Score);
            GooglePlayManager.instance.reportAchievementById("ACHIEVEMENT_500_ID_PLACEHOLDER");
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins",0) + 50);
            SA_StatusBar.text = "Complete Get 500 Score Achievement...";
            print("Hoan thanh 500");
            
        }
        if (score >= 1500 && _check1500Score == 0)
        {
            _check1500Score = 1;
            PlayerPrefs.SetInt("_check1500Score", _check1500Score);
            GooglePlayManager.instance.reportAchievementById("ACHIEVEMENT_1500_ID_PLACEHOLDER");
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) + 100);
            SA_StatusBar.text = "Complete Get 1500 Score Achievement...";
            print("Hoan thanh 1500");
            
        }
        if (score >= 3000 && _check3000Score == 0)
        {
            _check3000Score = 1;
            PlayerPrefs.SetInt("_check3000Score", _check3000Score);
            GooglePlayManager.instance.reportAchievementById("ACHIEVEMENT_3000_ID_PLACEHOLDER");
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) + 200);
            SA_StatusBar.text = "Complete Get 3000 Score Achievement...";
            print("Hoan thanh 3000");
            
        }
    }

    void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
}
