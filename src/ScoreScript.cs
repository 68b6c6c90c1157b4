/*
 * Shows the last run's fruits, distance and their sum from PlayerPrefs, and raises the stored high
 * distance and high score when beaten. A tap on the BTNportada texture plays an AdColony video if
 * one is ready. Either way it ends by loading scene 5: after the video through OnVideoFinished, or
 * at once.
 */
using UnityEngine;

public class ScoreScript : MonoBehaviour {
	public static bool NouRecord=false;
	int lastfruits;
	public GUIText lastfruitsGUI;
	int lastdistan;
	public GUIText lastdistanGUI;
	int highdistan;
	public GUIText highdistanGUI;
	int totalScore;
	public GUIText totalScoreGUI;
	int highScore;
	public GUIText highScoreGUI;

	public GUITexture BTNportada;

	public string appVersion = "1.0";
	public string appId  = string.Empty;
	public string zoneString  = string.Empty;

	void Start () {
		// The callback is registered before Configure so a finished video always leads on to scene
		// 5.
		AdColony.OnVideoFinished = OnVideoFinished;
		ConfigureZoneString ();
		AdColony.Configure( this.appVersion, this.appId, new string[] {this.zoneString} );
		lastfruits = PlayerPrefs.GetInt("Ultim_Fruit");
		lastdistan = PlayerPrefs.GetInt ("Ultim_Dista");
		// For example, 12 fruits and 340 distance give 352.
		totalScore = lastfruits + lastdistan;
		lastfruitsGUI.text = "Last Fruits: "+lastfruits;
		lastdistanGUI.text = "Last Distance: "+lastdistan;
		totalScoreGUI.text = "Total Score: " + totalScore;
		highdistan = PlayerPrefs.GetInt ("High_Distan");
		highScore = PlayerPrefs.GetInt ("High_Score");
		// Both checks need the stored highs loaded first; missing keys read as 0.
		comprovacio ();
		comprovacio2 ();
	}
	void comprovacio()
	{
		if(lastdistan > highdistan)
			{
				highdistan = lastdistan;
				PlayerPrefs.SetInt("High_Distan", highdistan);
		}
		highdistanGUI.text = "High Distance: "+highdistan;
	}
	void comprovacio2()
	{
		if(totalScore > highScore)
		{
			highScore = totalScore;
			PlayerPrefs.SetInt("High_Score", highScore);
			// Only a strictly greater total sets the flag, so a tie is not a record, and nothing
			// here clears it.
			NouRecord=true;
		}
		highScoreGUI.text = "High Score: " + highScore;
	}
	void Update () {
		if( Input.GetMouseButtonDown(0))
		{
			if( BTNportada.HitTest( Input.mousePosition, Camera.main ) )
			{
				if( AdColony.IsVideoAvailable(this.zoneString) ) {
					Debug.Log( this.gameObject.name + " triggered playing a video ad." );
					AdColony.ShowVideoAd( this.zoneString );
			}
			else {
				Debug.Log( this.gameObject.name + " tried to trigger playing an ad, but the video is not available yet." );
					Application.LoadLevel(5);
			}
			}
		}
	}

	public void ConfigureZoneString() {
		this.appId  = "YOUR_ADCOLONY_APP_ID";
		this.zoneString = "YOUR_ADCOLONY_ZONE_ID";
	} 
	
	void OnVideoFinished( bool ad_was_shown ) {
		Debug.Log( "On Video Finished" );
		// The scene loads whether or not the ad was actually shown.
		Application.LoadLevel(5);
	}
	
}
