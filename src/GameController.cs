/*
 * Runs the in-level HUD and menus as an immediate-mode GUI. Start resets the shared static state
 * (score, health, counters, pause flag) and the scene objects. Update shows an interstitial after
 * a pause and reveals bombs once they are picked up. OnGUI draws whichever layer the state selects
 * each pass: the help screen, the HUD, the pause menu or the death menu. playerHealth, isPause and
 * Level_Clear_Script.LevelCompleted make that choice. Pause and game over freeze Time.timeScale,
 * and Start sets it back to 1, so a reloaded scene begins unpaused.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class GameController : MonoBehaviour {

	public bool Mission_complete;
	public bool Level1_complete;
	public bool Level2_complete;
	public bool Level3_complete;

	/// <summary>
	/// Statics keep their values across a scene reload, so Start zeroes Enemy_count, objectives,
	/// score and the health values on every load.
	/// </summary>
	[System.NonSerialized]
	public static int Enemy_count;
	private Texture targetPointer;
	/// <summary>
	/// Screen size is read once, when the component is created, and the pause and death overlays
	/// use it for their full-screen boxes.
	/// </summary>
	private float SW = Screen.width, SH = Screen.height;
	public GUISkin guiSkin;
	[System.NonSerialized]
	public static bool isPause;
	public Texture clockBG;
	public Texture clockFG;
	
	/// <summary>
	/// Health bar geometry is set in Start from screen height alone, so the bar scales with height
	/// whatever the aspect ratio.
	/// </summary>
	private int btnHealthX;
	private int btnHealthY;
	private int btnHealthWidth;
	private int btnHealthHeight;
	
	
	public Texture Helpscreen;
	/// <summary>
	/// Stays true until Input.anyKeyDown is seen in OnGUI, so the help image covers the screen
	/// until the first key or button press.
	/// </summary>
	private bool Help_bool=true;
	public bool DeathSound=true;
	public Level_Clear_Script LevelChk;
	public GameObject fireButton;
	
	
	
	public GameObject Player_Object;
	public GameObject Death_cam;
	public GameObject RAGDOLL;
	public AudioClip Player_DieSound;
	

	public GameObject player;
	public GameObject level;
	
	[System.NonSerialized]
	public static int score=0;
	private int bestScore;
	[System.NonSerialized]
	public static float playerHealth;
	[System.NonSerialized]
	public static float currentHealth;
	[System.NonSerialized]
	public static float newBarWidth;
	public int countHealth;
	public int Health_Percentage=100;


	public AudioClip btn_click;
	public Texture Blood_Draw;
	
	[System.NonSerialized]
	public static int objectives;
	public bool Explosin_Btn;
	public AudioClip Bomb_Explosion;
	/// <summary>
	/// isDeathAds limits the death interstitial to once per load. Pause_Ad carries the pause
	/// request from OnGUI to Update, which shows the ad and clears the flag.
	/// </summary>
	bool isDeathAds ;
	bool Pause_Ad;
	bool isLevelClearAds;


	
    public GameObject Bomb1;
    public GameObject Bomb2;
	
	
	public GameObject Explosion_Prefab;
	
	public bool enemykill;
	public Texture missioncomplete;
	public Texture levelbg;

	/// <summary>
	/// Restores the playing layout: player and fire button on, death camera and ragdoll off.
	/// Setting timeScale to 1 undoes any freeze left by pause or gameover before the reload.
	/// </summary>
	void Start () {
		Level_Clear_Script.LevelCompleted = false;
		Time.timeScale = 1;
		Enemy_count = 0;
		objectives = 0;
		PlayerPrefs.SetInt("objectives",0);
		Pause_Ad = false;
		isDeathAds = false;
		fireButton.SetActive(true);
		Player_Object.SetActive(true);
		Death_cam.SetActive(false);
		RAGDOLL.SetActive(false);
		isPause = false;
		score = 0;
		// Health runs on a 1000 scale, and the HUD divides by 1000, so the bar is full at this
		// value.
		playerHealth = 1000;
		currentHealth = playerHealth;
		// On a screen 1080 px tall: width (int)358.56 = 358, height 46, x 183, y 70.
		btnHealthWidth = (int)(Screen.height * 0.332f);
		btnHealthHeight = (int)(Screen.height * 0.043f);
		btnHealthX = (int)(Screen.height * 0.17f);
		btnHealthY = (int)(Screen.height * 0.065f);
		enemykill=false;

	}
	void Update () {
		// The interstitial is skipped in the Windows editor, but the flag is cleared either way,
		// so each pause requests at most one ad.
		if(Pause_Ad)
		{
			if(Application.platform != RuntimePlatform.WindowsEditor)
				AdmobIntestritial_JavaScript.showInterstitial();
			Pause_Ad = false;
		}
		// Bombs are hidden again by the Bomb button in OnGUI, which also clears these flags.
		if(PlayerPickUp.Bomb1_bool)
			Bomb1.SetActive(true);
		if(PlayerPickUp.Bomb2_bool)
			Bomb2.SetActive(true);
	}
	/// <summary>
	/// The flags are set through the class names, so they are static, and clearing them affects
	/// every instance of the four enemy types.
	/// </summary>
	void DrawBlood ()
	{
		StaticEnemyAI.isDrawBloodTexture = false;
		StaticEnemyAI_Ins.isDrawBloodTexture = false;
		SniperEnemyAI.isDrawBloodTexture = false;
		sentryGun.isDrawBloodTexture = false;
	}
	void OnGUI () {
		
		GUI.skin = guiSkin;
		// Font size follows screen width; a 1920 px wide screen gives 48.
		guiSkin.customStyles[13].fontSize = Screen.width/40;
		guiSkin.customStyles[14].fontSize = Screen.width/40;
		guiSkin.customStyles[17].fontSize = Screen.width/40;
		
			
		// The help image is drawn first, so every later control in the same pass is painted over
		// it.
		if(Help_bool)			
			{
				GUI.DrawTexture (new Rect(0,0,Screen.width,Screen.height), Helpscreen);
			}
		if(Input.anyKeyDown){
			Help_bool = false;
		}
		
		
		// The button appears only when both bombs are held. Pressing it spawns an explosion at
		// each bomb and destroys each after 2 s. It then hides both bombs and clears both flags,
		// so the button is gone on the next pass.
		if(PlayerPickUp.Bomb1_bool && PlayerPickUp.Bomb2_bool)
		{
			if (GUI.Button(new Rect(Screen.width*0.1f, Screen.height*0.2f, Screen.width*0.2f, Screen.height*0.1f), "Bomb")) {


				GameObject ball = Instantiate(Explosion_Prefab, Bomb1.transform.position, Bomb1.transform.rotation) as GameObject;
				Destroy(ball, 2.0f);
				GameObject ball2 = Instantiate(Explosion_Prefab,  Bomb2.transform.position,  Bomb2.transform.rotation) as GameObject;
				Destroy(ball2, 2.0f);
				
				Bomb1.SetActive(false);
				Bomb2.SetActive(false);
				PlayerPickUp.Bomb1_bool = false;
				PlayerPickUp.Bomb2_bool = false;

				// The clip plays only when the saved string is exactly "True"; every sound in this
				// class uses the same check.
				if(PlayerPrefs.GetString("Sound Status") == "True")
					audio.PlayOneShot (Bomb_Explosion, 20);
			}
		}
		if(!isPause && playerHealth > 0 && !Level_Clear_Script.LevelCompleted)
		{ 
			
			GUI.Box (new Rect(Screen.width*0.42f, Screen.height*0.035f,Screen.width*0.18f,Screen.height*0.06f), 
			string.Empty, guiSkin.customStyles[28]);
			GUI.Box (new Rect(Screen.width*0.615f, Screen.height*0.035f, Screen.width*0.18f,Screen.height*0.06f), 
			string.Empty, guiSkin.customStyles[29]);
			GUI.Label (new Rect(Screen.width*0.55f, Screen.height*0.045f,Screen.width*0.2f,Screen.height*0.2f), ""+score, 
			guiSkin.customStyles[13]);
			GUI.Label (new Rect(Screen.width*0.72f, Screen.height*0.045f,Screen.width*0.2f,Screen.height*0.2f), ""+PlayerPrefs.GetInt("bestScore"), 
			guiSkin.customStyles[14]);
			
			
			
			
			
			
			float spacePerHealthPoints;
			
			// Both branches use the same formula, and the else branch first copies playerHealth
			// into currentHealth. With btnHealthWidth 358, health 500 gives 0.5 * 358 / 1.23 ≈
			// 145.5, drawn 1.4 times wider ≈ 203.7 px. Full health gives about 407.5 px.
			if(playerHealth == 1000){
				spacePerHealthPoints = ((currentHealth/1000))*btnHealthWidth/1.23f;
			}
			else
			{
				 currentHealth = playerHealth;
				spacePerHealthPoints = ((currentHealth/1000))*btnHealthWidth/1.23f;
			}
			

			GUI.DrawTexture(new Rect(btnHealthX*0.7f, btnHealthY*0.5f, btnHealthWidth*1.5f, btnHealthHeight*1.5f), clockBG);
			// The height argument works out to -btnHealthHeight.
			GUI.DrawTexture(new Rect(Screen.height*0.215f,btnHealthY + btnHealthY*0.33f , spacePerHealthPoints*1.4f,(btnHealthHeight-btnHealthHeight*2)),clockFG);
			
			


			
			// The button or Escape pauses the game: timeScale 0 stops scaled time while Update
			// keeps running, which lets Update show the ad.
			if (GUI.Button(new Rect(Screen.width * 0.01f, Screen.height * 0.03f, Screen.width * 0.057f, Screen.height * 0.065f), string.Empty, guiSkin.customStyles[1]) || Input.GetKeyDown(KeyCode.Escape))
			{

				Pause_Ad = true;
				isPause = true;
				Time.timeScale = 0;

				if(PlayerPrefs.GetString("Sound Status") == "True")
					audio.PlayOneShot (btn_click, 20);
			
			}
			

		}
		
		// Restart and main menu set timeScale to 1 before loading, because timeScale is global and
		// outlives the scene.
		if (playerHealth > 0 && isPause)
		{
			
			
			fireButton.SetActive(false);
			GUI.Box (new Rect(0, 0, SW, SH),
				string.Empty, guiSkin.customStyles[18]);
			
			if(GUI.Button (new Rect(Screen.width*0.126f, Screen.height*0.3f, Screen.width*0.254f, Screen.height*0.09f), string.Empty, 
        		guiSkin.customStyles[2]))
			{

				isPause = false;
				fireButton.SetActive(true);
				
				Time.timeScale = 1;

				if(PlayerPrefs.GetString("Sound Status") == "True")
					audio.PlayOneShot (btn_click, 20);
			
			}
			
		
		
			if(GUI.Button (new Rect(Screen.width*0.1394f, Screen.height*0.46f, Screen.width*0.2434f, Screen.height*0.09f), string.Empty,
			guiSkin.customStyles[3]))
			{
				

				if(PlayerPrefs.GetString("Sound Status") == "True")
					audio.PlayOneShot (btn_click, 20);
				Time.timeScale = 1;
				Application.LoadLevel(Application.loadedLevel);
		
			}
			
			if(GUI.Button (new Rect(Screen.width*0.127f, Screen.height*0.621f, Screen.width*0.253f, Screen.height*0.09f), string.Empty,
				guiSkin.customStyles[4]))
			{

				Time.timeScale = 1;
				if(PlayerPrefs.GetString("Sound Status") == "True")
					audio.PlayOneShot (btn_click, 20);
				
				Application.LoadLevel(0);

			}
			
			
			
		}
		
		
			
		
		
		if(playerHealth <= 0)
		{ 
			
			// Outside the Windows editor the interstitial is shown once, since isDeathAds is reset
			// only in Start.
			if(!isDeathAds)
			{
			if(Application.platform != RuntimePlatform.WindowsEditor)
				AdmobIntestritial_JavaScript.showInterstitial();
				
				Debug.Log("deathads");
				
				isDeathAds=true;
			}
			
			// The best score is written only when beaten; once it is saved the comparison fails,
			// so later passes leave it alone.
			if(score > PlayerPrefs.GetInt("bestScore"))
			{
				isPause = false;
				bestScore = score;
				PlayerPrefs.SetInt("bestScore", bestScore);
				PlayerPrefs.Save();
			}
			fireButton.SetActive(false);
			Player_Object.SetActive(false);
			Death_cam.SetActive(true);
			RAGDOLL.SetActive(true);
			// DeathSound latches, so the death clip plays once even though this block runs on
			// every GUI event.
			if(DeathSound)
			{
				if(PlayerPrefs.GetString("Sound Status") == "True")
					audio.PlayOneShot (Player_DieSound, 20);
				DeathSound = false;
			}

			// Each GUI pass while the player is dead schedules another gameover call 0.5 s later.
			Invoke("gameover",0.5f);

			GUI.Box (new Rect(0, 0, SW, SH),
				string.Empty, guiSkin.customStyles[19]);
			
			if(GUI.Button (new Rect(Screen.width*0.136f, Screen.height*0.38f, Screen.width*0.245f, Screen.height*0.09f), string.Empty,
				guiSkin.customStyles[20]))
			{
				
				// The reloaded scene's Start sets timeScale back to 1.
				Application.LoadLevel(Application.loadedLevel);
				
				if(PlayerPrefs.GetString("Sound Status") == "True")
					audio.PlayOneShot (btn_click, 20);
				
			}
			
			
			
			
			if(GUI.Button (new Rect(Screen.width*0.132f, Screen.height*0.55f, Screen.width*0.25f, Screen.height*0.09f), string.Empty,
				guiSkin.customStyles[4]))
			{
				
				if(PlayerPrefs.GetString("Sound Status") == "True")
					audio.PlayOneShot (btn_click, 20);
				
				Application.LoadLevel(0);
				

				Time.timeScale = 1;
				
			}
			
			Invoke("gameover",0.5f);
		}
	}
	
	/// <summary>
	/// Freezes scaled time. It is called by name through Invoke, so renaming it breaks that string.
	/// </summary>
	public void gameover()
	{
		Time.timeScale = 0;
	}
	
	/// <summary>
	/// Shows a large native activity indicator, then yields a zero-second wait.
	/// </summary>
	IEnumerator Load () {
 
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
		yield return new WaitForSeconds(0); 
		
	}

}
