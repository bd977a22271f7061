/*
 * Watches how fast the camera falls and, once the drop rate passes 15 units per second, pauses the
 * game with a level-failed panel; an on-screen button also opens a pause menu. Every frame Update
 * starts a curVelocity coroutine, which samples the camera height twice 0.1 seconds apart and
 * writes the rate to globalvelocity for OnGUI. OnGUI sets Time.timeScale from the paused flag, so
 * the pause menu and the failed panel both freeze play through that one field.
 */
using System.Collections;
using UnityEngine;


[System.Serializable]
public class heightmonitorjs : MonoBehaviour {
	
	public Transform camPos;
	private float globalvelocity;
	private bool paused ;
	public Texture Background_Image;
	public Texture Pause;
	public Texture Resume1;
	public Texture Menu;	
	public Texture Restart;
	private bool Image_draw;
	private bool ADenabled = true;
	private bool ADenabled2 = true;
	public GUISkin guiSkin;
	private Texture RestartLevel;
	private Texture Resume;
	private Texture MainMenu;
	
	public GUIStyle style;
	public Texture LevelFailed;
	
	void Update(){		
		// Coroutines overlap, one started per frame, and whichever finishes last sets
		// globalvelocity.
		StartCoroutine(curVelocity(0.1f));
	}
	
	public virtual IEnumerator curVelocity(float waitTime){
	   	float previous = camPos.position.y;
	   	// WaitForSeconds uses scaled time, so while timeScale is 0 no sample completes and
	   	// globalvelocity keeps its last value.
	   	yield return new WaitForSeconds(waitTime);
	   	float current = camPos.position.y;
	   
		float distance = current - previous;
		distance *= -1;

	   	// Example: camera y falling from 50 to 48 within 0.1 seconds gives distance 2 and velocity
	   	// 20. A rise gives a negative value, which is clamped to 0.
	   	float velocity = distance / waitTime;
	   	if (velocity < 0) velocity = 0;
	   	globalvelocity = velocity;
		
		
		
	}
	
	
	
	
	void OnGUI()
	{	
		if (GUI.Button(new Rect(20,20,100, 100), Pause)){
			Image_draw = true;
			paused = true;
			// ADenabled is never set back to true, so the interstitial appears only on the first
			// pause in this component's lifetime.
			if(ADenabled){
				AdmobIntestritial_JavaScript.showInterstitial();
				ADenabled = false;
			}
			print("Image agia");
			
		}
		// Applied on every GUI pass, so a change to paused made anywhere takes effect on the next
		// pass.
		if(paused)
		{
			Time.timeScale =0;
		}
		if(!paused)
		{
			Time.timeScale =1;
		}
		
		if(Image_draw)
		{
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),Background_Image);

			if (GUI.Button(new Rect((Screen.width*0.25f) - 75, (Screen.height*0.5f) - 75, (150), 150), Resume1))
			{
				Time.timeScale =1;	
				paused = false;
				Image_draw = false;
			}			
			
			if (GUI.Button(new Rect((Screen.width*0.50f) - 75, (Screen.height*0.5f) - 75, (150), 150), Restart))
			{	
				Time.timeScale =1;	
					
				Application.LoadLevel(Application.loadedLevel);				
				
				
			}
			
			if (GUI.Button(new Rect((Screen.width*0.75f) - 75, (Screen.height*0.5f) - 75, (150), 150), Menu))
			{	
				Time.timeScale =1;	
					
				Application.LoadLevel(0);				
				
				
			}
		}
		GUI.skin.button = style;
		
		if(globalvelocity >15){
			
			if(ADenabled2){
				AdmobIntestritial_JavaScript.showInterstitial();
				ADenabled2 = false;
			}
			
			
			GUI.BeginGroup (new Rect (Screen.width / 2 - 200, Screen.height / 2 - 100, 400, 250));
               GUI.Box (new Rect (0,0,400,250), LevelFailed);
				// Keeps the game frozen, which also stops new velocity samples. The panel
				// therefore stays until a button loads a scene.
				paused = true;
				if (GUI.Button (new Rect (33,60,150,150), Restart)) {
					// Loads scene index 1, unlike the pause menu's restart, which reloads the
					// current scene.
					Application.LoadLevel (1);
					paused = false;
				}
				
                if (GUI.Button (new Rect (213,60,150,150), Menu)) {		
					Application.LoadLevel (0);
				}
                
                GUI.EndGroup ();
		}
				
	}
    
	void LoadMyResources(){
		RestartLevel = (Texture)Resources.Load("restart", typeof(Texture));
		Resume = (Texture)Resources.Load("resume", typeof(Texture));
		MainMenu = (Texture)Resources.Load("main menu", typeof(Texture));
	}

}
