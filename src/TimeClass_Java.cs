/*
 * Times a run and shows it as minutes and seconds. Separately, it counts down an interval for
 * reloading an audio ad, and shows a level-completed panel once the body hits an object named
 * "Finish Line". Update advances the static timer and derives the display fields, and
 * OnCollisionEnter sets gamefinished. OnGUI then freezes play through Time.timeScale, shows the
 * interstitial once, and offers restart and menu buttons. It also compares the finish time with
 * the best time kept in PlayerPrefs under "seconds", where a lower time counts as better.
 */
using UnityEngine;

[System.Serializable]
public class TimeClass_Java : MonoBehaviour {
	public GUISkin guiSkin;
	public bool isGameOver1 = false;
	public GUISkin G_OverSkin;
	public GUIStyle style;
	/// <summary>
	/// Static, so Start resets it. Once timeScale is 0 after the finish, deltaTime is 0 and the
	/// timer stops.
	/// </summary>
	static public float myTimer;
	static public float adTimer;
	public Texture Restart;
	public Texture Menu;
	public Texture LevelCompleted;
	public bool isGameOver;
	
	public string textTime;
	public int minutes;
	private float adseconds;
	private int seconds;
	private int fraction;
	public bool isInMyTimer;
	public bool gamefinished;
	public GUIText HighScore;
	private bool showADs = true;

	// Use this for initialization
	void Start () {
		style.normal.textColor = new Color(1,1,1,1);
		isGameOver1 = false;
		style.richText = true;
		minutes = 0;
		adseconds = 120;
		seconds = 0;
		fraction = 0;
		myTimer = 0;
		Debug.Log(PlayerPrefs.GetInt("seconds"));
	}
	
	// Update is called once per frame
	void Update () {
		myTimer +=  Time.deltaTime;
		// Counts down 120 seconds of scaled time. At zero the audio ad is reloaded and the
		// countdown restarts at 120.
		adseconds -= Time.deltaTime;
		
		Debug.Log("adseconds : " + adseconds);
		
		if(adseconds <=0){
			AdController.initAdWithSectionId("YOUR_AUDIO_SECTION_ID", AdController.TYPE_AUDIO);		
			AdController.loadAudioAd();
			adseconds = 120;
						
		}
		
	
		if(myTimer>0)
	    {
			isInMyTimer = true;  	
			// The cast applies before the division, so this is integer division. Example: myTimer
			// 125.37 gives minutes 2, seconds 5 and fraction 37.
			minutes = (int)myTimer/60;	     
			seconds = (int)myTimer % 60;      
			fraction = (int)(myTimer * 100) % 100;
		}
		
		if(myTimer <0 || myTimer == 0)	isGameOver1 = true;

	}
	void OnCollisionEnter(Collision collision)	{
		
		// Re-arming showADs lets OnGUI show the interstitial once for this finish.
		if(collision.gameObject.name == "Finish Line"){ 	gamefinished = true;	showADs = true;	}
 		
	}
	
	void OnGUI()
    {
		GUI.skin = G_OverSkin;
		
		if(isInMyTimer){
			textTime = string.Format("{0:00}:{1:00}", minutes, seconds); 
			GUI.Label(new Rect(20,140,Screen.width*(0.2f),Screen.height*(0.4f)),textTime,style);
		}
			
		
		
		if(gamefinished){
			
			
			GUI.BeginGroup (new Rect (Screen.width / 2 - 200, Screen.height / 2 - 100, 400, 250));
           GUI.Box (new Rect (0,0,400,250), LevelCompleted);
			
			Time.timeScale =0;
			
			if(showADs){
					AdmobIntestritial_JavaScript.showInterstitial();			
					showADs = false;
			}
			
			if (GUI.Button (new Rect (33,60,150,150), Restart)) {
				Application.LoadLevel (1);
				Time.timeScale =1;
			}
               
 			if (GUI.Button (new Rect (213,60,150,150), Menu)) {		
				Application.LoadLevel (0);
			}
           GUI.EndGroup ();
			// A stored 0 counts as no record. Example with 95 stored: finishing in 80 stores 80
			// and reports it as the best, while finishing in 100 keeps 95 and the next check
			// reports it. OnGUI runs repeatedly, so later passes find the stored value equal to
			// the current time and leave the text as it is.
			if(PlayerPrefs.GetInt("seconds") > minutes*60 + seconds || PlayerPrefs.GetInt("seconds")==0){
				PlayerPrefs.SetInt("seconds" , seconds + minutes*60);
				
				Debug.Log(PlayerPrefs.GetInt("seconds") + " and " + (minutes*60 + seconds));
				
				HighScore.text = "You Have Highest Score " + PlayerPrefs.GetInt("seconds").ToString() + " Seconds";
			}
			if(PlayerPrefs.GetInt("seconds") < minutes*60 + seconds)
				HighScore.text = "Highest Score is " + PlayerPrefs.GetInt("seconds").ToString() + " Seconds";
			
			// Replaces the button style of the current skin, G_OverSkin, with style.
			GUI.skin.button = style;
		}
		
		
	}
	
	
	
}
