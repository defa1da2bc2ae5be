/*
 * Start resets the shared static state and sizes the health bar from the screen height. OnGUI then
 * chooses what to draw each frame from playerHealth, isPause and
 * Level_Clear_Script.LevelCompleted. The HUD shows only while health is above zero and the game is
 * not paused. Pausing and dying set Time.timeScale to 0 and turn off the two control objects.
 * Continue and the scene-loading buttons set the time scale back to 1. PlayerPrefs stores the best
 * score and the one-time pause and game-over flags.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Draws the in-play HUD and the pause, death and win screens with IMGUI. Its static fields are
/// read and written by other scripts, and they keep their values across scene loads.
/// </summary>
public class GamePlayControl:MonoBehaviour {

	/// <summary>
	/// Starts at 1000 and follows playerHealth once health drops below full, and only the bar width
	/// is computed from it.
	/// </summary>
	public float currentHealth;
	int btnHealthX;
	int btnHealthY ;
	int btnHealthWidth ;
	
	bool Buttons_False=true;
	int btnHealthHeight ;
	public Texture clockBG;
	public Texture clockB;
	public Texture clockFG;
	
	/// <summary>
	/// On a 0 to 1000 scale, where 1000 is full; any value of 0 or below switches OnGUI to the
	/// death screen.
	/// </summary>
	public static float playerHealth;
	public static bool isPause;
	
	public static bool isPlayerDestroyed=false;

	public Texture texBG;
	public Texture texslider;
	public AudioClip buttonClick;
	public Texture pause;
	public static float Sliderval=2.5f;

	public Texture gameOver,Youwin,Blood;
	public static int score = 0;

	// Score in integer format
	int bestScore=0;
	/// <summary>
	/// Reset to 0 by Start but otherwise only touched outside this class.
	/// </summary>
	public static int Objectives;

	public GUISkin guiSkin;

	bool SettingBool;
	
	public static float Slider=0.5f;
	public GameObject Disable_Control;
	public GameObject Touch_Control;
	
	public Texture pauseTex;
	
	
	public Texture Logo_text;
	public Texture Background;
	public Texture sliderbar;
	
	public GameObject BackGround_Music;
	public Texture SliderTex;
	/// <summary>
	/// These flags are static and Start never resets them, so each PlayerPrefs write they guard
	/// happens once per app run.
	/// </summary>
	public static bool Pause_Ad=true;
	
	public static bool Deatth_Ad=true;
	public static bool Win_Ad=true;
	/// <summary>
	/// Static state survives Application.LoadLevel, so a retry would otherwise inherit the paused,
	/// dead or won state. timeScale goes back to 1 because the pause and death screens leave it at 0.
	/// </summary>
	void Start() {
		
		Objectives = 0;
		Level_Clear_Script.LevelCompleted = false;
		Disable_Control.SetActive (true);
		Touch_Control.SetActive (true);
		isPlayerDestroyed=false;
		Time.timeScale=1;		
		isPause=false;
		score=0;
		playerHealth=1000;
		
		currentHealth=1000;
		
		// All four sizes come from the screen height; at 720 px high they give width 432, height
		// 30, x 57 and y 7 after truncation.
		btnHealthWidth=(int)(Screen.height * 0.6f);
		btnHealthHeight =(int)(Screen.height * 0.043f);
		btnHealthX=(int)(Screen.height * 0.08f);
		btnHealthY=(int)(Screen.height * 0.01f);
		
	}
	
	
	void Update () {
		
		    print("Health is:   "+playerHealth);
		
	}
	void blood_false()
	{
		
	}
	void OnGUI() {
		
		// Sets the skin for GUI
		GUI.skin = guiSkin;
		// Integer division scales the font with screen width; 1280 / 34 gives 37.
		guiSkin.customStyles[31].fontSize=Screen.width / 34;
		
		if(playerHealth > 0 && (!(isPause)) ) {
		
			GUI.Box (new Rect (1,  0, Screen.width * 1f, Screen.height * 0.06f), "", guiSkin.customStyles[29]);
			//Score
			GUI.Box (new Rect (0,  Screen.height * 0.065f, Screen.width * 0.36f, Screen.height * 0.1f), "", guiSkin.customStyles[28]);
			
			//Time
			GUI.Box (new Rect (Screen.width * 0.7f, Screen.height * 0.06f, Screen.width * 0.3f, Screen.height * 0.05f), "", guiSkin.customStyles[30]);
			
			GUI.Label (new Rect (Screen.width * 0.17f, Screen.height *0.065f, Screen.width * 0.2f, Screen.height * 0.2f), "" +score, guiSkin.customStyles[31]);
			GUI.Label (new Rect (Screen.width * 0.17f, Screen.height * 0.115f, Screen.width * 0.2f, Screen.height * 0.2f), "" +PlayerPrefs.GetInt ("bestScore"), guiSkin.customStyles[31]);
			 float healthValue;
			// At 500 health and width 432 this gives 500/1000 * (432/1.23), about 175.6, and the
			// bar is drawn 1.2 times that, about 210.7 px.
			if(playerHealth==1000) {
			healthValue = (currentHealth / 1000 * (btnHealthWidth/1.23f));}
			else{currentHealth=playerHealth;
				healthValue = (currentHealth / 1000 * (btnHealthWidth/1.23f));
			}
			GUI.DrawTexture(new Rect(btnHealthX*1.04f, btnHealthY, btnHealthWidth, btnHealthHeight),clockBG);
			GUI.DrawTexture(new Rect(Screen.height * 0.09f, (btnHealthY+btnHealthY*3.5f), healthValue*1.2f, (btnHealthHeight-btnHealthHeight*1.6f)), clockFG);
			
		
			// Pause Button
			if(GUI.Button(new Rect(Screen.width * 0.859f, 0f, Screen.width * 0.14f, Screen.height * 0.06f), "", guiSkin.customStyles[11])) {
				audio.enabled=false;
				isPause = true;
			
				// At time scale 0, time-scaled updates stop but OnGUI keeps running, so the pause
				// overlay still responds to clicks.
				Time.timeScale = 0;
				
			}

				
	
		}
		
		// Pause OverLay Control
		if(isPause) {
			if(Pause_Ad)
			{
				PlayerPrefs.SetInt("Pause",1);
				Pause_Ad=false;
			}
			// Applying blur effect to background
			GUI.DrawTexture (new Rect  (0, 0, Screen.width, Screen.height), Background);

			// These run every frame while paused, so the controls stay off until Continue turns
			// them back on.
			Disable_Control.SetActive(false);
			Touch_Control.SetActive(false);
			GUI.DrawTexture (new Rect  (0, 0, Screen.width, Screen.height), texBG);
		   
			
			//Pause Icon
			GUI.DrawTexture (new Rect  (Screen.width * 0.0005f,Screen.height * 0.18f, Screen.width * 0.9991f, Screen.height * 0.58f), pause);
			// Continue Button
			if(GUI.Button(new Rect(Screen.width * 0.34f, Screen.height * 0.33f , Screen.width * 0.2f, Screen.height * 0.28f), "", guiSkin.customStyles[13])) {
				isPause = false;
				Time.timeScale = 1;
				audio.enabled=true;
				Disable_Control.SetActive(true);
				Touch_Control.SetActive(true);
			}
			
			
			
				//Restart
				if(GUI.Button(new Rect(Screen.width * 0.54f, Screen.height * 0.33f , Screen.width * 0.2f, Screen.height * 0.28f), "", guiSkin.customStyles[12])) {
					
					StartCoroutine ("Load");
					// The time scale must return to 1 before the reload, because timeScale is not
					// reset by loading a scene.
					Time.timeScale = 1;
					isPause = false;
					Application.LoadLevel(Application.loadedLevel);
				}
			
			
			//Quit
			
				if(GUI.Button(new Rect(Screen.width * 0.74f, Screen.height * 0.33f , Screen.width * 0.2f, Screen.height * 0.28f), "", guiSkin.customStyles[14])) {
					StartCoroutine ("Load");
					Time.timeScale = 1;
					isPause = false;
					Application.LoadLevel(0);
				}
			
			
			
			
			// The value is static and clamped to 0–10, so it keeps its setting across reloads and
			// starts at 2.5.
			Sliderval=	GUI.HorizontalSlider(new Rect(Screen.width * 0.35f , Screen.height * 0.67f , Screen.width * 0.62f, Screen.height * 0.05f), Sliderval , 0f, 10f);
			Debug.Log("sliderval is "+Sliderval);
			
		}
		
		
		
		
		// Death Screen
		if(playerHealth <= 0) {
			if(Deatth_Ad){
				PlayerPrefs.SetInt("GameOver",1);
				Deatth_Ad=false;
			}

			// This block runs every frame while health is at or below zero and keeps time frozen
			// until a button resets it.
			Time.timeScale=0;
			// GetInt returns 0 for a missing key, so a score of 40 against a stored 25, or against
			// no stored score, writes 40.
			if(score > PlayerPrefs.GetInt("bestScore")) {
				bestScore = score; // Sets the best score
				PlayerPrefs.SetInt("bestScore", bestScore);
			}
			isPlayerDestroyed = true;
			// Applying blur effect to background
			GUI.DrawTexture (new Rect  (0, 0, Screen.width, Screen.height), texBG);
			Disable_Control.SetActive(false);
			Touch_Control.SetActive(false);
			
			//DeathScreen Icon
			GUI.DrawTexture (new Rect  (Screen.width * 0.0005f,Screen.height * 0.18f, Screen.width * 0.9991f, Screen.height * 0.58f), gameOver);
	 		// Restart
			if(GUI.Button(new Rect(Screen.width * 0.4f, Screen.height * 0.36f , Screen.width * 0.2f, Screen.height * 0.28f), "", guiSkin.customStyles[12])) {

				Time.timeScale = 1;
				// The click plays only when the "SoundOn" pref is exactly "True".
				if(PlayerPrefs.GetString("SoundOn")=="True")
					audio.PlayOneShot(buttonClick, 2);
				StartCoroutine ("Load");
				isPause = false;
				Application.LoadLevel(Application.loadedLevel);
				Disable_Control.SetActive(true);
				Touch_Control.SetActive(true);
			}
			// Quit
			if(GUI.Button(new Rect(Screen.width * 0.61f, Screen.height * 0.36f , Screen.width * 0.2f, Screen.height * 0.28f), "", guiSkin.customStyles[14])) {
				Time.timeScale = 1;
				if(PlayerPrefs.GetString("SoundOn")=="True")
					audio.PlayOneShot(buttonClick, 2);
				StartCoroutine ("Load");
				Application.LoadLevel(0);
			}
				
			if(Deatth_Ad)
			{
				PlayerPrefs.SetInt("GameOver",1);
				Deatth_Ad=false;
			}
		}
		// Winscreen, once the level is complete
		if(Level_Clear_Script.LevelCompleted) {
		// The win screen is not tied to the health or pause checks, so it draws over whatever else
		// is showing once the trigger sets the flag.
		GUI.DrawTexture (new Rect  (Screen.width * 0.0005f,Screen.height * 0.18f, Screen.width * 0.9991f, Screen.height * 0.58f), Youwin);
		// Restart
		if(GUI.Button(new Rect(Screen.width * 0.4f, Screen.height * 0.36f , Screen.width * 0.2f, Screen.height * 0.28f), "", guiSkin.customStyles[12])) {
			Time.timeScale = 1;
			if(PlayerPrefs.GetString("SoundOn")=="True")
				audio.PlayOneShot(buttonClick, 2);
			StartCoroutine ("Load");
			isPause = false;
			Application.LoadLevel(Application.loadedLevel);
			Disable_Control.SetActive(true);
			Touch_Control.SetActive(true);
		}
		// Quit
		if(GUI.Button(new Rect(Screen.width * 0.61f, Screen.height * 0.36f , Screen.width * 0.2f, Screen.height * 0.28f), "", guiSkin.customStyles[14])) {
			Time.timeScale = 1;
			if(PlayerPrefs.GetString("SoundOn")=="True")
				audio.PlayOneShot(buttonClick, 2);
						StartCoroutine ("Load");
			Application.LoadLevel(0);
		}
		}
	}

	/// <summary>
	/// Shows the device's large activity indicator while the scene loads and finishes after a
	/// zero-length wait.
	/// </summary>
	IEnumerator Load()
	{
			Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);	
			Handheld.StartActivityIndicator();
			yield return new WaitForSeconds(0f);
	}
}
