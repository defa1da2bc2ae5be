using UnityEngine;

/// <summary>
/// Level-end screen whose Next button jumps to a fixed scene. LevelCompleted is static and each
/// button clears it.
/// </summary>
public class Level_Clear_Script2 : MonoBehaviour {
	public GUISkin guiSkin;
	public AudioClip btn_click;
	//Condition for checking Level Completion
	public static bool LevelCompleted = false;
	public Texture missioncomplete;
	//For Getting Screen Dimenson
	float SW = Screen.width, SH = Screen.height;
	bool isLevelClearAds;
	void Start(){
	}
	
	void Update(){
	}
	
	void OnTriggerEnter(Collider box){
		// Only objects tagged "Player" end the level.
		if (box.gameObject.tag == "Player") {
			Debug.Log("Level Completed");
			LevelCompleted = true;
		}
	}
	
	void OnGUI() {
	GUI.skin = guiSkin;
		if (LevelCompleted) {
			
		
		
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),missioncomplete);
			// For moving to next Level
			if (GUI.Button (new Rect (Screen.width * 0.33f, Screen.height * 0.3f, Screen.width * 0.34f, Screen.height * 0.13f),"", guiSkin.customStyles[22])) {
				// Always loads build index 5, whatever scene is current, so the build order must
				// keep the intended level at that slot.
				Application.LoadLevel(5);	// for Loading next level
				if(PlayerPrefs.GetString ("Sound Status") == "True") 
					audio.PlayOneShot(btn_click,20f);	// for Sound
				LevelCompleted=false;
			}

			// For reloading..this scene
			if (GUI.Button (new Rect (Screen.width * 0.33f, Screen.height * 0.47f, Screen.width * 0.34f, Screen.height * 0.13f),"", guiSkin.customStyles[20])) {
				Application.LoadLevel(Application.loadedLevel);// for Loading same level
				if(PlayerPrefs.GetString ("Sound Status") == "True") 
					audio.PlayOneShot(btn_click, 20f);//for sound
				LevelCompleted=false;
			} 
			// For Going to Main Menu
			if (GUI.Button (new Rect (Screen.width * 0.33f, Screen.height * 0.65f, Screen.width * 0.34f, Screen.height * 0.13f),"", guiSkin.customStyles[4])) {
				if(PlayerPrefs.GetString ("Sound Status") == "True") 
					audio.PlayOneShot(btn_click, 20f);//for Sound
				Application.LoadLevel(0); // for Loading Mani Menu
				// Restores time in case the menu is reached from a paused or stopped state.
				Time.timeScale = 1f;
				LevelCompleted=false;
			}
		}
	
		

	} 
}
