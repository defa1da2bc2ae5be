using UnityEngine;

/// <summary>
/// Marks the level finished when the player enters this trigger. LevelCompleted is static, so it
/// outlives the scene load and is cleared when a button is used.
/// </summary>
public class Level_Clear_Script : MonoBehaviour {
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
		if (LevelCompleted) {//if Level is completed Then these events will be executed
			// Holding Space does the same thing as the Next button.
			if(Input.GetKey(KeyCode.Space)){
				// The next level is the next scene in build order, so the build list must place it
				// directly after this one.
				Application.LoadLevel(Application.loadedLevel + 1);
				if(PlayerPrefs.GetString ("Sound Status") == "True") 
					audio.PlayOneShot(btn_click,20f);	
				LevelCompleted=false;
			
				
			}
			
			
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),missioncomplete);
			 // For moving to next Level
			if (GUI.Button (new Rect (Screen.width * 0.126f, Screen.height * 0.3f, Screen.width * 0.254f, Screen.height * 0.09f),"", guiSkin.customStyles[22])) {
		        Application.LoadLevel(Application.loadedLevel + 1);	// for Loading next level
				if(PlayerPrefs.GetString ("Sound Status") == "True") 
					audio.PlayOneShot(btn_click,20f);	// for Sound
				LevelCompleted=false;
			}
			
			// For reloading..this scene
			if (GUI.Button (new Rect (Screen.width * 0.139f, Screen.height * 0.46f, Screen.width * 0.243f, Screen.height * 0.09f),"", guiSkin.customStyles[20])) {
				Application.LoadLevel(Application.loadedLevel);// for Loading same level
				if(PlayerPrefs.GetString ("Sound Status") == "True") 
					audio.PlayOneShot(btn_click, 20f);//for sound
				LevelCompleted=false;
			} 
			// For Going to Main Menu
			if (GUI.Button (new Rect (Screen.width * 0.127f, Screen.height * 0.621f, Screen.width * 0.253f, Screen.height * 0.09f),"", guiSkin.customStyles[4])) {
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
