using UnityEngine;

/// <summary>
/// Level-end screen without a Next button, offering only retry and main menu. Its LevelCompleted
/// flag is separate from the other level-clear scripts.
/// </summary>
public class Level_Clear_Script1 : MonoBehaviour {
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
			
			 
		
			
			// For reloading..this scene
			if (GUI.Button (new Rect (Screen.width * 0.136f, Screen.height * 0.38f, Screen.width * 0.245f, Screen.height * 0.09f),"", guiSkin.customStyles[20])) {
				// Reloads the current scene by build index and clears the flag so the new scene
				// starts without the overlay.
				Application.LoadLevel(Application.loadedLevel);// for Loading same level
				if(PlayerPrefs.GetString ("Sound Status") == "True") 
					audio.PlayOneShot(btn_click, 20f);//for sound
				LevelCompleted=false;
			} 
				// For Going to Main Menu
			if (GUI.Button (new Rect (Screen.width * 0.132f, Screen.height * 0.55f, Screen.width * 0.25f, Screen.height * 0.09f),"", guiSkin.customStyles[4])) {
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
