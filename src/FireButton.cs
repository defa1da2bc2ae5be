/*
 * Drives the player's shooting. Each frame Update reads fire input (the X key in the Windows
 * editor, touches on shootTexture elsewhere), spends one round from both the static bulletCount
 * and Gun.currentRounds, plays the firing sound, raises the shoot animation layer and calls
 * checkHit. checkHit raycasts from the screen centre, spawns a short-lived impact effect picked by
 * the hit collider's tag, and counts hits on enemies, playing a death after ten. Reload locks
 * firing through the static dontPlayIdleAnimation flag, refills after 2.5 s and unlocks after 3 s;
 * it runs when rounds run out, on the B key, or from the reload button drawn in OnGUI beside the
 * ammo count, the stand/crouch toggle and the crosshair.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(GUITexture))]
public class FireButton : MonoBehaviour
	{

    public GunManager weaponSystem;
	
	public Texture2D targetPointer;
	
	public GameObject GunFire;
	
	private bool firing;
	private float firingTimer;
	public float idleTimer;

    public bool fire;
    public bool aim;
    public bool reloading;
    public string currentWeaponName;
    public int currentWeapon;
	
	public AnimationClip Death_Animation;
	
	int touchCount = 0;
	
	/// <summary>
	/// Set true on each frame a touch fires a round and false on frames without one.
	/// </summary>
	[System.NonSerialized]public static bool fireSelected;

	[System.NonSerialized]public static bool aimSelected = true;

	bool istexFire = true;
	
	/// <summary>
	/// These initializers read the screen size once, when the component is created, and Start
	/// builds rectFire from them.
	/// </summary>
	float SW = Screen.width, SH = Screen.height;
	
	Rect rectFire;
	
	public AnimationClip shootFrontPlayerAnim;
	
	public AnimationClip shootCrouchPlayerAnim;

	
	#region "Impacts_Code"
	public GameObject prefebDirt;
	
	public GameObject prefebBlood;
	
	public GameObject prefabconcrete;
	
	public GameObject prefabmetal;
	
	public GameObject prefabwood;
	
	public GameObject prefabwater;
	
	public AudioClip metalSound;
	
	public AudioClip ConcreteSound;
	
	public AudioClip WoodSound;
	
	public AudioClip WaterSound;
	
	public AudioClip Enemy_Die;
	
	public AudioClip FireSound;
	
	public float native_width = 1280;
    public float native_height = 800;
    private RaycastHit hit;
    public GameObject player;
    public Level_Clear_Script LevelChk;
    #endregion "Impacts_Code"
	
	public bool startFireSound;
	
	public int enemyPower = 10;
	[System.NonSerialized]public static bool fireClicked;

    public GameObject enemyRegdollPrefab;
    public GameObject Blood_effectPrefab;
    bool playFireSound = true;
	
	bool instRagDoll = true;
	
	bool instRagDol = true;
	
	bool Score_Add = true;
	
	public GameObject Enemies;
	
	public GameObject Enemies_Ins;
	
	public AnimationClip ReloadPlayerAnim;
	
	public GameObject Crouch_Collider;
	
	public GameObject Stand_Collider;
	
	bool reloadSound = true;
	
	/// <summary>
	/// Value that both round counters get back on reload; with the default of 10, the 60 rounds
	/// given at the start are followed by 10-round magazines.
	/// </summary>
	public int bulletCapacity=10;
	
	public AudioClip empty_sound;
	
	public AudioClip Reload_sound;
	
	public AudioClip FiringSound;
	
	/// <summary>
	/// While true, Update fires no rounds; Reload sets it through lockIdleAnimation and
	/// unlockIdleAnimation clears it.
	/// </summary>
	[System.NonSerialized]public static bool dontPlayIdleAnimation;

	
	/// <summary>
	/// Static, so one count is shared by every instance and keeps its value across scene loads;
	/// OnGUI displays it and Start copies it into Gun.currentRounds.
	/// </summary>
	[System.NonSerialized]public static int bulletCount=60;

	
	public GUISkin myskin;
	
	public GUITexture shootTexture;

	public PlayerRelativeControl01 Stand_Button;
	
	public PlayerRelativeControl02 Crouch_Button;

	public JoystickTouchJS StandTouch_Button;
	
	public JoystickTouchJS2 CrouchTouch_Button;

	public PlayerJS MovePlayer;
	
	public PlayerJS2 MovePlayer2;

	public virtual void  Start  (){
			// With its transform at the origin and zero scale, shootTexture's on-screen rect comes
			// from the pixelInset that Update sets each frame.
			shootTexture.transform.position = new Vector3(0, 0, 0);
	
			shootTexture.transform.localScale = new Vector3(0, 0, 0);
			
			
		// The Windows editor gets the keyboard stand/crouch controls; every other platform gets
		// the standing touch joystick and movement component, with the crouch ones off.
		if(Application.platform == RuntimePlatform.WindowsEditor){ 
		Stand_Button.enabled=true;
		Crouch_Button.enabled=false;
		}else{
		StandTouch_Button.enabled=true;
		CrouchTouch_Button.enabled=false;
		MovePlayer.enabled=true;
		MovePlayer2.enabled=false;
		}
	
		// Clears the static lock, which may still be true from an earlier scene.
		unlockIdleAnimation();
		Gun.currentRounds = bulletCount;
		idleTimer = 0;
        aim = false;
        reloading = false;
		startFireSound=true;
		// On a 1280x800 screen this is x = 1280 - 189.6 = 1090.4, y = 800 - 720 = 80, and a
		// 172.8-pixel square.
		rectFire = new Rect(SW - SH*0.237f, SH - SH*0.9f, SH*0.216f, SH*0.216f);
		
		
	            // Rect is a struct, so each block copies pixelInset, changes one field and assigns
	            // the copy back. Height also uses Screen.width, so 1280 wide gives a 128x128
	            // square.
	            Rect new_rect = guiTexture.pixelInset;
		        new_rect.x = Screen.width* 0.8f;
	            guiTexture.pixelInset = new_rect;

	            new_rect = guiTexture.pixelInset;
	            new_rect.y= Screen.height*0.1f;
	            guiTexture.pixelInset = new_rect;
		
		
	            new_rect = guiTexture.pixelInset;
		        new_rect.width = Screen.width*0.1f;
	            guiTexture.pixelInset = new_rect;
		
	            new_rect = guiTexture.pixelInset;
	            new_rect.height= Screen.width*0.1f;
	            guiTexture.pixelInset = new_rect;
		
		
		// Layer 20 puts the reload and shoot clips above lower layers, so they take blend weight
		// first.
		GameObject.Find("PlayerSolider").animation[ReloadPlayerAnim.name].layer = 20;
		
		if(Crouch_Button.enabled || CrouchTouch_Button.enabled)
		{
			GameObject.Find("PlayerSolider").animation[shootCrouchPlayerAnim.name].layer = 20;	
		}else{
			GameObject.Find("PlayerSolider").animation[shootFrontPlayerAnim.name].layer = 20;	
		}
	}
    public virtual void Update()
    {
		// At 1280x800 the button is 179.2x160 pixels, at x = 1082.88 and y = 12.8, in the
		// bottom-right corner.
		shootTexture.pixelInset = new Rect(Screen.width - Screen.width*0.14f*1.1f, Screen.height*0.016f, Screen.width*0.14f, Screen.height*0.2f);
			
			

       if(Application.platform == RuntimePlatform.WindowsEditor){
			// With no rounds left, Reload is called on every frame until reloadAmmo runs 2.5 s
			// later. reloadSound keeps the sound, the refill and the unlock to the first call.
			if(Gun.currentRounds <= 0)
			{
				lockIdleAnimation();
				Reload(); 
				GunFire.SetActiveRecursively(false);
			}
			// One round is spent for each frame the key is held, not once per press.
			if (Input.GetKey (KeyCode.X)) 
			{
	         	if(dontPlayIdleAnimation == false && Gun.currentRounds >0)
		 		{

					bulletCount--;

					Gun.currentRounds--;
			
		 			// The sound plays at most once per 0.1 s because playFireSoundTrue resets
		 			// playFireSound, while rounds are used every frame the key is held.
		 			if(playFireSound)
			 		{
				 		if(PlayerPrefs.GetString("Sound Status")=="True")
			 				audio.PlayOneShot(FiringSound);
						playFireSound = false;
						Invoke("playFireSoundTrue",0.1f);
			 		}	
         
			 		checkHit();
					if(Crouch_Button.enabled || CrouchTouch_Button.enabled)
					{
					  GameObject.Find("PlayerSolider").animation[shootCrouchPlayerAnim.name].layer = 20;	
					}else{
					  GameObject.Find("PlayerSolider").animation[shootFrontPlayerAnim.name].layer = 20;	
					}
			
			 		fire = true;
			 		fireClicked = true;
			 		GunFire.SetActiveRecursively(true);
			
			 		idleTimer += Time.deltaTime;
			
			 		// fire was set true just above, so the first arm always runs here. firingTimer
			 		// starts at 0 and only ever falls, so after the first frame it is negative and
			 		// firing is true.
			 		if(aim || fire){
				 		firingTimer -= Time.deltaTime;
				 		idleTimer = 0;
			 		} else firingTimer = .3f;
	
	     	    	firing = (firingTimer <= 0 && fire);
			
			 		// Hands firing to the active gun and copies its reloading state, name and
			 		// index into this component's public fields.
			 		if(fireClicked && weaponSystem.currentGun != null){
						weaponSystem.currentGun.fire = firing ;
						reloading = weaponSystem.currentGun.reloading;
						currentWeaponName = weaponSystem.currentGun.gunName;
						currentWeapon = weaponSystem.currentWeapon;
			 		}
		 		}
	 		}else{
			// Releasing the key clears every fire flag and hides the muzzle effect.
			fireClicked = false;
			fire = false;
			firing = false;
			GunFire.SetActiveRecursively(false);
			}
		}else{
			
	 		// Any touch inside shootTexture marks this frame as a fire frame and, with no rounds
	 		// left, starts the reload lock.
	 		for (int i = 0; i < Input.touchCount; i++) {
		 		if(shootTexture.HitTest(Input.GetTouch(i).position) ){	
			 		istexFire = false;
					if(Gun.currentRounds <= 0)
					{
						lockIdleAnimation();
						Reload();	
						GunFire.SetActiveRecursively(false);
					}
		 		}
	 		}

	 		if(!istexFire)
	 		{
				// One shot is fired per frame while a touch stays on the button. istexFire is set
				// back to true, fired or not, so that the next frame needs a fresh hit test.
				istexFire = true;
				if(dontPlayIdleAnimation == false && Gun.currentRounds >0)
		 		{
			
					
					bulletCount--;
					Gun.currentRounds--;
			
		 			if(playFireSound)
			 		{
				 		if(PlayerPrefs.GetString("Sound Status")=="True")
			 				audio.PlayOneShot(FiringSound);
						playFireSound = false;
						Invoke("playFireSoundTrue",0.1f);
			 		}
			
			
			 		fireSelected = true;
					if(Crouch_Button.enabled || CrouchTouch_Button.enabled)
					{
					  GameObject.Find("PlayerSolider").animation[shootCrouchPlayerAnim.name].layer = 20;	
					}else{
					  GameObject.Find("PlayerSolider").animation[shootFrontPlayerAnim.name].layer = 20;	
					}
			
			 		fireClicked = true;
					
			 		fire = true;
			 		GunFire.SetActiveRecursively(true);
					checkHit();
			
			 		idleTimer += Time.deltaTime;
			
			 		GunFire.SetActiveRecursively(true);
			
			 		if(aim || fire){
				 		firingTimer -= Time.deltaTime;
				 		idleTimer = 0;
			 		} else firingTimer = .3f;
	
			 		firing = (firingTimer <= 0 && fire);
			
			
			 		if(weaponSystem.currentGun != null){
				 		weaponSystem.currentGun.fire = firing ;
				 		reloading=weaponSystem.currentGun.reloading;
				 		currentWeaponName=weaponSystem.currentGun.gunName;
				 		currentWeapon=weaponSystem.currentWeapon;
			 		}
		 		}
	 		}	
	 		else
	 		{
				// No touch was on the button this frame, so the fire flags are cleared and the
				// muzzle effect is hidden.
				fireSelected = false;
				fireClicked = false;
		 		fire = false;
		 		firing = false;
		 		GunFire.SetActive(false);
		 		
	 		}
		}




        // Only in scene index 4: once no CapsuleCollider remains under Enemies, the next group is
        // activated. Enemies killed in checkHit drop out of this count when they are destroyed 1.7
        // s later.
        if (Application.loadedLevel == 4)
        {
            if (Enemies.GetComponentsInChildren(typeof(CapsuleCollider)).Length == 0)
                Enemies_Ins.SetActive(true);
        }

        // A touch inside rectFire also clears istexFire, but the touch branch above has already
        // read it this frame, so such a touch fires on the next frame.
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (rectFire.Contains(Input.GetTouch(i).position))
            {
                if (Input.touchCount > 0)
                    istexFire = false;
            }
        }

        // V and C swap the keyboard stand and crouch controls; Update checks which one is enabled
        // to choose the shoot animation that gets layer 20.
        if (Input.GetKey(KeyCode.V))
        {
            Stand_Button.enabled = true;
            Crouch_Button.enabled = false;
        }
        if (Input.GetKey(KeyCode.C))
        {
            Crouch_Button.enabled = true;
            Stand_Button.enabled = false;
        }

        if (Input.GetKey(KeyCode.B))
        {
            lockIdleAnimation();
            Reload();
        }


    }

    /// <summary>
    /// The CrossFade with StopAll runs on every call, even while a reload is already pending.
    /// </summary>
    public virtual void Reload()
    {
		
		GameObject.Find("PlayerSolider").animation.CrossFade("StandingReloadM4",0.5f, PlayMode.StopAll);
		
        // reloadSound stays false from the first call until reloadAmmo, so repeated calls don't
        // replay the sound or queue another refill and unlock.
        if (PlayerPrefs.GetString("Sound Status") == "True" && reloadSound)
            audio.PlayOneShot(Reload_sound, 2F);
		
		if (reloadSound)
		{
		// Ammo comes back at 2.5 s but the lock lifts at 3 s, so for half a second the rounds are
		// full but no shot can fire.
		Invoke("unlockIdleAnimation",3);
		
		Invoke("reloadAmmo",2.5f);
		}
		
		reloadSound = false;
    }

	void lockIdleAnimation()

	{

	   dontPlayIdleAnimation = true;	

	}
	

	void unlockIdleAnimation()

	{

	   dontPlayIdleAnimation = false;


	}
	
	/// <summary>
	/// Sets both counters to bulletCapacity and re-arms reloadSound, so the next Reload plays its
	/// sound and schedules again.
	/// </summary>
	public virtual void reloadAmmo()
	{
		Gun.currentRounds = bulletCapacity;
		bulletCount = bulletCapacity;
		reloadSound=true;
	}

      /// <summary>
      /// The ammo HUD and the stand/crouch toggle are drawn only until the level is completed; the
      /// reload button and the crosshair are drawn in every case.
      /// </summary>
      public virtual void OnGUI()
{
	    if(!Level_Clear_Script.LevelCompleted)
		{
			GUI.Box(new Rect(Screen.width * 0.81f, Screen.height * 0.035f, Screen.width * 0.18f, Screen.height * 0.060f), "", myskin.customStyles[30]);

			// The font scales with the screen width; 1280 wide gives a size of 32.
			myskin.customStyles[12].fontSize = Screen.width/40;
	
			GUI.Label(new Rect(Screen.width * 0.93f, Screen.height * 0.045f, Screen.width * 0.2f, Screen.height * 0.2f), string.Empty+bulletCount,myskin.customStyles[12]);
			
			// This box draws the background, and the toggle button drawn over it uses the same
			// rect.
			GUI.Box(new Rect(Screen.width * 0.006f, Screen.height * 0.4f, Screen.width * 0.06f, Screen.height * 0.1f),"",myskin.customStyles[15]);
		
		
			// The standing button switches to crouch by enabling the crouch joystick, movement
			// component and collider and crossfading to CrouchAim; the other button reverses each
			// of these.
			if(StandTouch_Button.enabled)
			{
				if(GUI.Button(new Rect(Screen.width * 0.006f, Screen.height * 0.4f, Screen.width * 0.06f, Screen.height * 0.1f),"",myskin.customStyles[6])) 
				{
					CrouchTouch_Button.enabled=true;
					MovePlayer2.enabled=true;
					StandTouch_Button.enabled=false;
					MovePlayer.enabled=false;
					Crouch_Collider.SetActive(true);
					Stand_Collider.SetActive(false);
					GameObject.Find("PlayerSolider").animation.CrossFade("CrouchAim",0.5f, PlayMode.StopAll);
						
				}
			}else{
				if(GUI.Button(new Rect(Screen.width * 0.006f, Screen.height * 0.4f, Screen.width * 0.06f, Screen.height * 0.1f),"",myskin.customStyles[5])) 
				{
					StandTouch_Button.enabled=true;
					MovePlayer.enabled=true;
					CrouchTouch_Button.enabled=false;
					MovePlayer2.enabled=false;
					Stand_Collider.SetActive(true);
					Crouch_Collider.SetActive(false);
					GameObject.Find("PlayerSolider").animation.CrossFade("StandingAim",0.5f, PlayMode.StopAll);
					
				}
			}  
			
		}
		
		
		
		// The button can also reload a part-full magazine, and the refill sets the count to
		// bulletCapacity rather than adding to it.
		if(GUI.Button(new Rect(Screen.width * 0.91f, Screen.height * 0.62f, Screen.width * 0.07f, Screen.height * 0.1f),"",myskin.customStyles[7])) 
		{
			
			
			lockIdleAnimation();
			Reload();
		}
		
		

		// For a 128-pixel pointer the crosshair is drawn at 64x64, offset 34.6 left and 37.6 up
		// from the screen centre.
		GUI.DrawTexture(new Rect(Screen.width/2 - targetPointer.width / 3.7f , Screen.height/2 - targetPointer.height / 3.4f, targetPointer.width / 2, targetPointer.height / 2), targetPointer);

}

public virtual void checkHit()
{
	Ray rayNew;
	// The ray's origin is fixed at the screen centre, whatever touch fired the shot.
	rayNew = Camera.main.ViewportPointToRay (new Vector3(0.50f, 0.50f, 0)); //Targeting To Centre Of The Screen

	// These debug lines use hit from the previous call, since hit is assigned only by the Raycast
	// below; they are visible only in the Scene view.
	GameObject shooter = GameObject.Find("JordanBlake");
	Vector3 shooterToHit = hit.point - shooter.transform.position;
	Vector3 reflected = Vector3.Reflect(shooterToHit, hit.normal);
	Debug.DrawLine(shooter.transform.position, hit.point, Color.red);
	Debug.DrawRay(hit.point, reflected, Color.green);


	// The tag checks are separate ifs, but a collider has one tag, so at most one effect is
	// spawned. Each effect is destroyed after 0.25 s, and the sound is played at volume scale 20.
	if(Physics.Raycast(rayNew, out hit))
	{

        // Dirt spawns the dirt prefab but plays metalSound.
        if (hit.collider.tag == "Dirt")
        {
	   GameObject temp = (GameObject)Instantiate(prefebDirt, hit.point, transform.rotation);
	   if(PlayerPrefs.GetString("Sound Status")=="True")
	   {
		   audio.PlayOneShot(metalSound, 20F);//metalSound
	   }
    	   
	   Destroy(temp,0.25F);
            
        }
        if (hit.collider.tag == "Metal")
        {
	   GameObject temp = (GameObject)Instantiate(prefabmetal, hit.point, transform.rotation);
	   if(PlayerPrefs.GetString("Sound Status")=="True")
	   {
		   audio.PlayOneShot(metalSound, 20F);
	   }
    	   
	   Destroy(temp,0.25F);
            
        }
        
        if(hit.collider.tag == "Wood")
        {
	   GameObject temp = (GameObject)Instantiate(prefabwood, hit.point, transform.rotation);
	   if(PlayerPrefs.GetString("Sound Status")=="True")
	   {
		   audio.PlayOneShot(WoodSound, 20F);
	   }
    	   
	   Destroy(temp,0.25F);
            
        }
        if(hit.collider.tag == "Concrete")
        {
	   GameObject temp = (GameObject)Instantiate(prefabconcrete, hit.point, transform.rotation);
	   if(PlayerPrefs.GetString("Sound Status")=="True")
	   {
		   audio.PlayOneShot(ConcreteSound, 20F);//ConcreteSound
	   }
    	   
	   Destroy(temp,0.25F);
            
        }
        // Walls reuse the metal impact prefab and sound.
        if(hit.collider.tag == "Wall")
        {
	   GameObject temp = (GameObject)Instantiate(prefabmetal, hit.point, transform.rotation);
	   if(PlayerPrefs.GetString("Sound Status")=="True")
	   {
		   audio.PlayOneShot(metalSound, 20F);
	   }
    	   
	   Destroy(temp,0.25F);
            
        }
        if(hit.collider.tag == "Water")
        {
	   GameObject temp = (GameObject)Instantiate(prefabwater, hit.point, transform.rotation);
	   if(PlayerPrefs.GetString("Sound Status")=="True")
	   {
		   audio.PlayOneShot(WaterSound, 20F);
	   }
    	   
	   Destroy(temp,0.25F);
            
        }

            // Both hit counters are static, so each enemy hit adds one to a count shared by every
            // enemy, and whichever enemy takes the tenth counted hit dies. Knocked_backward plays
            // on layer 12 and stops only the clips on that layer.
            if (hit.collider.tag == "Enemy")
            {
                  StaticEnemyAI.hits++;
                  SniperEnemy2.hits++;
                  hit.collider.gameObject.animation["Knocked_backward"].layer = 12;
                  hit.collider.gameObject.animation["Knocked_backward"].speed = 1;
                  hit.collider.gameObject.animation.Play("Knocked_backward", PlayMode.StopSameLayer);

                  if (StaticEnemyAI.hits == 10 || SniperEnemy2.hits == 10)
                  {
                      hit.collider.gameObject.animation["Daying_on_back"].layer = 12;
                      hit.collider.gameObject.animation["Daying_on_back"].wrapMode = WrapMode.ClampForever;
                      hit.collider.gameObject.animation.Play("Daying_on_back", PlayMode.StopAll);
                      // Turning off the collider lets later rays pass through the dying body
                      // before it is destroyed 1.7 s later; both counters then return to 0 and
                      // score and Enemy_count each rise by one.
                      hit.collider.gameObject.collider.enabled = false;
                      Destroy(hit.collider.gameObject, 1.7f);
                      StaticEnemyAI.hits = 0;
                      SniperEnemy2.hits = 0;
                      GameController.score++;
                      GameController.Enemy_count++;
                  }
            }
	}
}

/// <summary>
/// Removes the hit object and, unless the 2 s block set by resetFlag and setFlag is active, spawns
/// a ragdoll at the last hit point that is removed after 5 s.
/// </summary>
public virtual void Sniper_Enemy()
{
    Destroy(hit.collider.gameObject);
	GameObject ragdoll = null;

    if (instRagDoll)
    {
		ragdoll = (GameObject)Instantiate(enemyRegdollPrefab, hit.point, hit.collider.gameObject.transform.rotation);

        resetFlag();
        Invoke("setFlag", 2);
    }
    Destroy(ragdoll, 5);
}

/// <summary>
/// Only re-arms startFireSound, which Start also sets true.
/// </summary>
public virtual void StartSoundAgain()
{
	startFireSound=true;
}

public virtual void resetFlag()
{
   instRagDoll=false;
}

public virtual void setFlag()
{
   instRagDoll=true;
}


/// <summary>
/// Runs 0.1 s after a firing sound and re-enables it, which caps the firing sound at ten plays a
/// second.
/// </summary>
public virtual void playFireSoundTrue()
{
	playFireSound=true;
}


    public virtual void Main()
{
    }

}
