/*
 * Draws the same HUD, pause menu and death menu as GameController, but reports state through
 * PlayerPrefs instead of showing ads. Start writes 0 to "Pause", "GameOver" and "LevelClear".
 * Pausing writes Pause 1, and death writes GameOver 1 once per load. Its statics score,
 * playerHealth and isPause are separate from GameController's fields of the same names. OnGUI
 * chooses a layer from playerHealth and isPause only. There is no help screen, and timeScale is
 * untouched in Start and on death.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GameManager1 : MonoBehaviour {
	
		
	private Texture targetPointer;
	private float SW = Screen.width, SH = Screen.height;
	public GUISkin guiSkin;
	[System.NonSerialized]
	public static bool isPause;
	public Texture clockBG;
	public Texture clockFG;
	/// <summary>
	/// An instance field here, unlike GameController. OnGUI overwrites it with playerHealth
	/// whenever health is not exactly 1000.
	/// </summary>
	public float currentHealth;
	
	
	private int btnHealthX;
	private int btnHealthY;
	private int btnHealthWidth;
	private int btnHealthHeight;
	
	public GameObject fireButton;

	
	public GameObject Player_Object;
	public GameObject Death_cam;
	public GameObject RAGDOLL;
	public AudioClip Player_DieSound;
	public bool DeathSound = true;
	
	public GameObject level;
	
	[System.NonSerialized]
	public static int score = 0;
	private int bestScore;
	[System.NonSerialized]
	public static float playerHealth;
	[System.NonSerialized]
	public static float newBarWidth;
	public int countHealth;
	public int Health_Percentage = 100;
	public Texture Blood_Draw;
	
	public AudioClip btn_click;
	public bool Explosin_Btn;
	public AudioClip Bomb_Explosion;
	/// <summary>
	/// Starts true and is cleared once GameOver is written, so the key is set once per load.
	/// </summary>
	bool isDeathAds = true;
	bool isLevelClearAds=true;
	
	
   

    public GameObject Bomb1;
    public GameObject Bomb2;
	public GameObject Explosion_Prefab;
	
	
	/// <summary>
	/// Bombs start hidden, and Update shows them once PlayerPickUp flags them.
	/// </summary>
	void Start () {
		
		Bomb1.SetActive(false);
		Bomb2.SetActive(false);
		// Keys that other scripts can read. Only Pause and GameOver are ever set to 1 here;
		// LevelClear is only reset.
		PlayerPrefs.SetInt("Pause",0);
		PlayerPrefs.SetInt("GameOver",0);
		PlayerPrefs.SetInt("LevelClear",0);
		fireButton.SetActive(true);
		Player_Object.SetActive(true);
		Death_cam.SetActive(false);
		RAGDOLL.SetActive(false);

		isPause = false;
		score = 0;
		playerHealth = 1000;
		currentHealth = playerHealth;
		// Same geometry as GameController: on a screen 1080 px tall, width 358, height 46, x 183,
		// y 70.
		btnHealthWidth = (int)(Screen.height * 0.332f);
		btnHealthHeight = (int)(Screen.height * 0.043f);
		btnHealthX = (int)(Screen.height * 0.17f);
		btnHealthY = (int)(Screen.height * 0.065f);
	}
	void Update () {
		if(PlayerPickUp.Bomb1_bool)
			Bomb1.SetActive(true);
		if(PlayerPickUp.Bomb2_bool)
			Bomb2.SetActive(true);
	}
	void DrawBlood ()
	{
		StaticEnemyAI.isDrawBloodTexture = false;
		StaticEnemyAI_Ins.isDrawBloodTexture = false;
		SniperEnemyAI.isDrawBloodTexture = false;
		sentryGun.isDrawBloodTexture = false;
	}
	void OnGUI () {
		
		GUI.skin = guiSkin;
		guiSkin.customStyles[13].fontSize = Screen.width/40;
		guiSkin.customStyles[14].fontSize = Screen.width/40;
		guiSkin.customStyles[17].fontSize = Screen.width/40;
		
		// Same as GameController: explosions at both bombs, destroyed after 2 s, then bombs hidden
		// and flags cleared.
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

				if(PlayerPrefs.GetString("Sound Status") == "True")
					audio.PlayOneShot (Bomb_Explosion, 20);
			}
		}
		// No level-clear check here; the HUD shows whenever the player is alive and the game is
		// not paused.
		if(!isPause && playerHealth > 0)
		{ 
			
			GUI.Box (new Rect(Screen.width*0.41f, Screen.height*0.04f,Screen.width*0.2f,Screen.height*0.05f), 
			string.Empty, guiSkin.customStyles[28]);
			GUI.Box (new Rect(Screen.width*0.61f, Screen.height*0.04f, Screen.width*0.18f,Screen.height*0.05f), 
			string.Empty, guiSkin.customStyles[29]);
			GUI.Label (new Rect(Screen.width*0.55f, Screen.height*0.045f,Screen.width*0.2f,Screen.height*0.2f), ""+score, 
			guiSkin.customStyles[13]);
			GUI.Label (new Rect(Screen.width*0.72f, Screen.height*0.045f,Screen.width*0.2f,Screen.height*0.2f), ""+PlayerPrefs.GetInt("bestScore"), 
			guiSkin.customStyles[14]);
			
			float spacePerHealthPoints;
			
			
			
			// With btnHealthWidth 358, health 500 gives ≈ 145.5, and the 1.61 factor draws about
			// 234.3 px. Full health draws about 468.6 px.
			if(playerHealth == 1000){
				spacePerHealthPoints = ((currentHealth/1000))*btnHealthWidth/1.23f;
			}
			else
			{
				 currentHealth = playerHealth;
				spacePerHealthPoints = ((currentHealth/1000))*btnHealthWidth/1.23f;
			}
			

			GUI.DrawTexture(new Rect(btnHealthX, btnHealthY*0.5f, btnHealthWidth*1.3f, btnHealthHeight*1.5f), clockBG);
			GUI.DrawTexture(new Rect(Screen.height*0.22f,btnHealthY + btnHealthY*0.33f , spacePerHealthPoints*1.61f,(btnHealthHeight-btnHealthHeight*2)),clockFG);
			
			


			
			// Alongside isPause and timeScale 0, the Pause key is set to 1.
			if (GUI.Button(new Rect(Screen.width * 0.01f, Screen.height * 0.03f, Screen.width * 0.07f, Screen.height * 0.1f), string.Empty, guiSkin.customStyles[1]) || Input.GetKeyDown(KeyCode.Escape))
			{

				PlayerPrefs.SetInt("Pause",1);
				isPause = true;
				Time.timeScale = 0;

				if(PlayerPrefs.GetString("Sound Status") == "True")
					audio.PlayOneShot (btn_click, 20);
			
			}
			

		}
		
		// The panel is a band 15% of screen height, placed 20% down. Buttons sit in one row at 45%
		// height: resume at 24% of width, main menu at 43%, restart at 62%.
		if (playerHealth > 0 && isPause)
		{
			
			
			fireButton.SetActive(false);
			GUI.Box (new Rect(Screen.width*0, Screen.height*0.2f, Screen.width*0.999f,Screen.height*0.15f),
				string.Empty, guiSkin.customStyles[18]);
			
			if(GUI.Button (new Rect(Screen.width*0.24f, Screen.height*0.45f, Screen.width*0.22f, Screen.height*0.1f), string.Empty, 
        		guiSkin.customStyles[2]))
			{
				isPause = false;
				fireButton.SetActive(true);
				
				Time.timeScale = 1;

				if(PlayerPrefs.GetString("Sound Status") == "True")
					audio.PlayOneShot (btn_click, 20);
			
			}
			
		
		
			if(GUI.Button (new Rect(Screen.width*0.62f, Screen.height*0.45f, Screen.width*0.22f, Screen.height*0.1f), string.Empty,
			guiSkin.customStyles[3]))
			{
				

				if(PlayerPrefs.GetString("Sound Status") == "True")
					audio.PlayOneShot (btn_click, 20);
				Time.timeScale = 1;
				Application.LoadLevel(Application.loadedLevel);
		
			}
			
			if(GUI.Button (new Rect(Screen.width*0.43f, Screen.height*0.45f, Screen.width*0.22f, Screen.height*0.1f), string.Empty,
				guiSkin.customStyles[4]))
			{

				Time.timeScale = 1;
				if(PlayerPrefs.GetString("Sound Status") == "True")
					audio.PlayOneShot (btn_click, 20);
				
				Application.LoadLevel(0);

			}
			
			
			
		}
		
		
			
		
		
		// Death writes GameOver once, saves a beaten best score, swaps the player for the ragdoll
		// and death camera, and plays the clip once. timeScale is not changed here.
		if(playerHealth <= 0)
		{ 
				
			
			if(isDeathAds)
			{
				PlayerPrefs.SetInt("GameOver",1);
				isDeathAds=false;
			}
			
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
			if(DeathSound)
			{
				if(PlayerPrefs.GetString("Sound Status") == "True")
					audio.PlayOneShot (Player_DieSound, 20);
				DeathSound = false;
			}
			GUI.Box (new Rect(Screen.width*0, Screen.height*0.2f, Screen.width*0.999f,Screen.height*0.15f),
				string.Empty, guiSkin.customStyles[19]);
			
			// Restart sits at 48% of width and main menu at 29%.
			if(GUI.Button (new Rect(Screen.width*0.48f, Screen.height*0.45f, Screen.width*0.22f, Screen.height*0.1f), string.Empty,
				guiSkin.customStyles[20]))
			{
				
				Application.LoadLevel(Application.loadedLevel);
				if(PlayerPrefs.GetString("Sound Status") == "True")
					audio.PlayOneShot (btn_click, 20);
				
			}
			
			
			
			
			if(GUI.Button (new Rect(Screen.width*0.29f, Screen.height*0.45f, Screen.width*0.22f, Screen.height*0.1f), string.Empty,
				guiSkin.customStyles[4]))
			{
				
				if(PlayerPrefs.GetString("Sound Status") == "True")
					audio.PlayOneShot (btn_click, 20);
				// timeScale is global, so setting it after LoadLevel still carries into the loaded
				// scene.
				Application.LoadLevel(0);

				Time.timeScale = 1;
				
			}
		}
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
