/*
 * Draws the main menu: a title, music and sound toggles, two outside links, a play button, and a
 * quit dialog opened with Escape. The toggles are stored in PlayerPrefs as the strings "True" and
 * "False". Start caches the screen size, normalizes both preference keys, loads textures from
 * Resources and requests a display ad through AdController. OnGUI reads the preferences on each
 * pass, so a toggle shows its new texture on the pass after it saves. Pressing play runs the Load
 * coroutine, which starts the device activity indicator and then loads scene 1.
 */
using System.Collections;
using UnityEngine;

// Just a class to load my desired level. Here it is set to 1 (which is actually game being played)
[System.Serializable]
public class menu : MonoBehaviour
{

	private bool isPause = false;
	private Texture2D mainMenuBtnBG;
	private Texture missionBtn;
	private Texture helpBtn;
	private Texture helpText;
	private Texture startBtn;
	private Texture instructionBG;
	private Texture backText;
	private Texture musicOnText;
	private Texture musicOffText;
	private Texture texShare;
	private Texture texApp;
	private Texture texSoundOn;
	private Texture texSoundOff;
	private Texture texTitle;
	private Texture texBG;
	private Texture texQuit;
	private GUISkin skin;
	public GUIStyle style;
	/// <summary>
	/// Static, so its value carries across scene loads and outlives this component.
	/// </summary>
	public static bool isQuit = false;
	public GUISkin mySkin;
	public int playerHealth;
	/// <summary>
	/// Screen size is read once in Start, so later resolution or orientation changes do not move
	/// the layout.
	/// </summary>
	private float SW;
	private float SH;
	public GameObject MenuAudio;
	
	private Rect rectTryMe;
	private bool istexTryMe = true;
	private Texture texTryMe;
	
	
	// Use this for initialization
	void Start()
	{
		SW= Screen.width;
		SH= Screen.height;
		rectTryMe = new Rect(0,Screen.height - Screen.height*0.256f,Screen.height*0.256f,Screen.height*0.256f);
		// Any stored value other than "False", including a missing key, is rewritten as "True".
		// OnGUI therefore only ever compares against these two strings.
		if(PlayerPrefs.GetString("MusicOn") =="False")	{
			PlayerPrefs.SetString("MusicOn","False");
			PlayerPrefs.Save();
		}
		else{
			PlayerPrefs.SetString("MusicOn","True");
			PlayerPrefs.Save();
		}
		if(PlayerPrefs.GetString("SoundOn") =="False")	{
			PlayerPrefs.SetString("SoundOn","False");
			PlayerPrefs.Save();
		}
		else{
			PlayerPrefs.SetString("SoundOn","True");
			PlayerPrefs.Save();
		}
		
		LoadMyResources();
		
		loadDisplayAd();
	}
	
	void Update(){
		// Escape switches between the menu buttons and the quit dialog, and OnGUI picks which one
		// to draw from this flag.
		if(Input.GetKeyDown(KeyCode.Escape))isQuit = !isQuit;
	}
	
	/// <summary>
	/// Calls loadDisplayAd again to request another display ad.
	/// </summary>
	void onModuleFailedEvent()	{
			loadDisplayAd();
	}
	
	void loadDisplayAd(){

		AdController.initAdWithSectionId("YOUR_DISPLAY_SECTION_ID", AdController.TYPE_DISPLAY);		
		AdController.loadAdToCache();	
		AdController.loadAd();
	}
	
	void OnGUI() {
		
		GUI.skin = mySkin;
		
		// Positions scale with the cached screen size, and this x is derived from height. On a
		// 1280 by 720 screen the title sits at x 324, y 180 and measures 640 by about 228.
		GUI.DrawTexture(new Rect(SH*0.45f,SH*0.02f*12.5f,SW*0.5f,SH*0.316f),texTitle);
		 
		if(!isQuit){
			if(PlayerPrefs.GetString("MusicOn") == "True" )		{ 
				// Both toggles are square and sized from height alone. On a 720 pixel height each
				// is 90 by 90 at x 1164.8, with music at y 108 and sound at y 18.
				if(GUI.Button(new Rect(SW*0.91f,SH*0.15f,(SH*0.25f)/2,(SH*0.25f)/2),musicOnText,mySkin.customStyles[0]))
				{
					PlayerPrefs.SetString("MusicOn","False");	PlayerPrefs.Save();
				}
			}
			else if(GUI.Button(new Rect(SW*0.91f,SH*0.15f,(SH*0.25f)/2,(SH*0.25f)/2),musicOffText,mySkin.customStyles[0]))
			{
				PlayerPrefs.SetString("MusicOn","True");	PlayerPrefs.Save();
				
			}
			
			
			
			
			if(PlayerPrefs.GetString("SoundOn") == "True" )		{ 
				if(GUI.Button(new Rect(SW*0.91f,SH*0.025f,(SH*0.25f)/2,(SH*0.25f)/2),texSoundOn,mySkin.customStyles[0]))
				{
					
				PlayerPrefs.SetString("SoundOn","False");	PlayerPrefs.Save();	
					
				}
			}
			else if(GUI.Button(new Rect(SW*0.91f,SH*0.025f,(SH*0.25f)/2,(SH*0.25f)/2),texSoundOff,mySkin.customStyles[0]))
			{
				PlayerPrefs.SetString("SoundOn","True");	PlayerPrefs.Save();
				
			}
		
			if(GUI.Button(new Rect(SW*0.65f,SH*0.65f,SW*0.25f,SH*0.25f/2),texApp,mySkin.customStyles[0])) Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Games");
			if(GUI.Button(new Rect(SW*0.65f,SH*0.775f,SW*0.25f,SH*0.25f/2),texShare,mySkin.customStyles[0])) Application.OpenURL("http://www.facebook.com/sharer.php?u='https://play.google.com/store/apps/details?id=com.example.mountaincardrifting3D");
		}	
		
		if(!isQuit){
				if(GUI.Button(new Rect(SW*0.12f,SH*0.53f, SH*0.3f*2,SH*0.18f*2),missionBtn,mySkin.customStyles[0])){    	StartCoroutine(Load());
				}
		}	
		else if(isQuit){
			GUI.DrawTexture(new Rect(SW*0.252f,SH*0.3f,SW*0.45f,SH*(0.36f)),texQuit);
			// These empty-label buttons lie over the texQuit image. The left one quits and the
			// right one closes the dialog.
			if(GUI.Button(new Rect(SW*0.272f,SH*0.282f+SH*0.25f,SH*0.195f,SH*0.1f),"")){    		   
				 Application.Quit(); 
			}		
			if(GUI.Button(new Rect(SW*0.608f,SH*0.286f+SH*0.25f,SH*0.143f,SH*0.1f),"")){    		   
				 isQuit = false; 
			}		
				
					
		}			
	 	
			
		// Replaces the button style of mySkin, the current skin, with style.
		GUI.skin.button = style;
	}
	void LoadMyResources(){
	
	// Resources.Load looks these names up in a Resources folder, and a name that is not found
	// leaves its field null.
	missionBtn = (Texture)Resources.Load("play1",typeof(Texture));  
	helpBtn = (Texture)Resources.Load("helpBtn",typeof(Texture));  
	helpText = (Texture)Resources.Load("HelpScreen",typeof(Texture));
	musicOnText = (Texture)Resources.Load("musicon", typeof(Texture));
	musicOffText = (Texture)Resources.Load("music off", typeof(Texture));
	texShare = (Texture)Resources.Load("share1", typeof(Texture));
	texApp = (Texture)Resources.Load("more apps1", typeof(Texture));
	texSoundOn = (Texture)Resources.Load("sound on", typeof(Texture));
	texSoundOff = (Texture)Resources.Load("sound off", typeof(Texture));
	texTitle = (Texture)Resources.Load("texTitle", typeof(Texture));	
	texQuit = (Texture)Resources.Load("texQuit", typeof(Texture));	

	}
	public IEnumerator Load()
	{
		// Handheld calls act on mobile devices, and AndroidActivityIndicatorStyle.Large sets the
		// indicator's look on Android.
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
		// Yields before loading so the indicator gets a frame to start before
		// Application.LoadLevel runs.
		yield return new WaitForSeconds(0);
		Application.LoadLevel(1);	
	}	
	
}
