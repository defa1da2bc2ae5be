/*
 * Walks through each behaviour of the scripts one test at a time: firing, impacts, enemy hits and
 * deaths, reloading, stance and touch controls, the three level managers, and the level-complete
 * menu. Each test issues commands such as level, hold, frames, wait, click and enter. It then
 * reads static fields, scene objects by name, playing animations, saved prefs, the returned log
 * lines and the last frame's GUI calls. Timing checks bracket a deadline with two waits, one just
 * short of it and one just past.
 */
using UnityEngine;
using Xunit;

/// <summary>One test for each thing the scripts do.</summary>
public class ScriptTests : Play {
	[Fact]
	public void Fire_spends_a_round_a_frame_and_hands_the_shot_to_the_gun() {
		var lines = Run("pref Sound Status=True", "level 1", "hold X", "frames 1");
		// One held frame takes the count from 60 to 59 in both FireButton and Gun, so the two stay
		// in step.
		Assert.Equal(59, FireButton.bulletCount);
		Assert.Equal(59, Gun.currentRounds);
		// GunFire exists only while the trigger is held, and it is gone the frame after release.
		Assert.NotNull(Find("GunFire"));
		Assert.Contains("sound: FiringSound", lines);
		// The ammo label uses style 12 and shows the count as its text.
		Assert.True(Shown("Label", "12", "59"));
		var fireButton = Find("FireButton").GetComponent<FireButton>();
		Assert.True(fireButton.weaponSystem.currentGun.fire);
		Assert.Equal("M4", fireButton.currentWeaponName);
		Run("release X", "frames 1");
		Assert.Null(Find("GunFire"));
	}

	[Fact]
	public void Impacts_spawn_the_surface_prefab_with_its_sound_for_a_quarter_second() {
		Run("pref Sound Status=True", "level 1");
		// Each surface maps to the prefab it spawns and the sound it plays. Dirt borrows
		// metalSound, and Wall borrows both the metal prefab and its sound.
		var impacts = new[] { ("Dirt", "prefebDirt", "metalSound"), ("Metal", "prefabmetal", "metalSound"), ("Wood", "prefabwood", "WoodSound"),
			("Concrete", "prefabconcrete", "ConcreteSound"), ("Wall", "prefabmetal", "metalSound"), ("Water", "prefabwater", "WaterSound") };
		foreach (var (surface, prefab, sound) in impacts) {
			var lines = Run("aim " + surface, "hold X", "frames 1", "release X");
			// A squared distance of 0.25 puts the spawned prefab half a unit from the surface's
			// position.
			var fromSurface = Find(prefab + "(Clone)").transform.position - Find(surface).transform.position;
			Assert.Equal(0.25f, Vector3.Dot(fromSurface, fromSurface), 3);
			Assert.Contains("sound: " + sound, lines);
			// The clone is present at 0.24 seconds and gone at 0.28, so it lives about a quarter
			// second. The wait also clears it before the next surface, so Find for prefabmetal on
			// Wall cannot pick up Metal's clone.
			Run("wait 0.24");
			Assert.NotNull(Find(prefab + "(Clone)"));
			Run("wait 0.04");
			Assert.Null(Find(prefab + "(Clone)"));
		}
	}

	[Fact]
	public void Tenth_hit_kills_the_enemy_and_scores() {
		// Nine held frames are nine hits, so the enemy only plays its hit reaction and no score is
		// given.
		Run("level 1", "aim Enemy1", "hold X", "frames 9");
		var enemy = Find("Enemy1");
		Assert.Equal("Knocked_backward", enemy.animation.playing);
		Assert.Equal(0, GameController.score);
		// The tenth hit plays the death animation, disables the collider and adds one to both the
		// score and Enemy_count.
		Run("frames 1", "release X");
		Assert.Equal("Daying_on_back", enemy.animation.playing);
		Assert.False(enemy.collider.enabled);
		Assert.Equal(1, GameController.score);
		Assert.Equal(1, GameController.Enemy_count);
		// The body is still there at 1.66 seconds and gone by 1.72.
		Run("wait 1.66");
		Assert.NotNull(Find("Enemy1"));
		Run("wait 0.06");
		Assert.Null(Find("Enemy1"));
	}

	[Fact]
	public void Reload_at_no_rounds_or_on_B_locks_firing_and_refills_to_capacity() {
		// Setting the rounds to 0 starts a reload on the next frame: the reload animation plays
		// and the sound is logged once.
		var lines = Run("pref Sound Status=True", "level 1", "frames 1", "set Gun.currentRounds 0", "frames 1");
		Assert.Equal("StandingReloadM4", Find("PlayerSolider").animation.playing);
		Assert.Single(lines, "sound: Reload_sound");
		// After 2.6 seconds, both counts read 10.
		Run("wait 2.6");
		Assert.Equal(10, Gun.currentRounds);
		Assert.Equal(10, FireButton.bulletCount);
		// Pressing B starts a reload too. With firing locked, the held X spends none of the 10
		// rounds.
		Run("level 1", "frames 1", "hold B", "frames 1", "release B", "hold X", "frames 1");
		Assert.True(FireButton.dontPlayIdleAnimation);
		Assert.Equal(10, Gun.currentRounds);
		// Once firing unlocks, no refill is left queued from the frames spent at 0 rounds.
		Run("release X", "set Gun.currentRounds 0", "wait 3.2", "hold X", "frames 10");
		Assert.Equal(0, Gun.currentRounds);
	}

	[Fact]
	public void Stance_keys_switch_the_controls_and_the_device_button_swaps_the_touch_set() {
		// Holding C turns on PlayerRelativeControl02 and turns off 01 on Disable_Control, and V
		// switches back.
		Run("level 1", "frames 1", "hold C", "frames 1");
		var controls = Find("Disable_Control");
		Assert.True(controls.GetComponent<PlayerRelativeControl02>().enabled);
		Assert.False(controls.GetComponent<PlayerRelativeControl01>().enabled);
		Run("release C", "hold V", "frames 1");
		Assert.True(controls.GetComponent<PlayerRelativeControl01>().enabled);
		Assert.False(controls.GetComponent<PlayerRelativeControl02>().enabled);

		// On Android, the stance button at 40 360 swaps the joystick and player scripts to the JS2
		// pair, replaces the standing collider with the crouching one and plays CrouchAim. A
		// second click restores the standing set.
		Run("release V", "platform Android", "level 1", "frames 1", "click 40 360", "frames 1");
		var touch = Find("Touch_Control");
		var player = Find("Player");
		Assert.True(touch.GetComponent<JoystickTouchJS2>().enabled && player.GetComponent<PlayerJS2>().enabled);
		Assert.False(touch.GetComponent<JoystickTouchJS>().enabled || player.GetComponent<PlayerJS>().enabled);
		Assert.NotNull(Find("Crouch_Collider"));
		Assert.Null(Find("Stand_Collider"));
		Assert.Equal("CrouchAim", Find("PlayerSolider").animation.playing);
		Run("click 40 360", "frames 1");
		Assert.True(touch.GetComponent<JoystickTouchJS>().enabled && player.GetComponent<PlayerJS>().enabled);
		Assert.NotNull(Find("Stand_Collider"));
		Assert.Null(Find("Crouch_Collider"));
		Assert.Equal("StandingAim", Find("PlayerSolider").animation.playing);
	}

	[Fact]
	public void Level_4_brings_in_Enemies_Ins_once_no_enemy_is_left() {
		// Ten frames kill each enemy, and 1.8 seconds outlasts the 1.72 seconds before a dead body
		// is removed. Enemies_Ins stays absent while Enemy2 lives and appears once both are gone.
		Run("level 4", "aim Enemy1", "hold X", "frames 10", "release X", "wait 1.8");
		Assert.Null(Find("Enemies_Ins"));
		Run("aim Enemy2", "hold X", "frames 10", "release X", "wait 1.8");
		Assert.NotNull(Find("Enemies_Ins"));
	}

	[Fact]
	public void Sniper_Enemy_swaps_the_hit_enemy_for_a_ragdoll_at_most_every_2_seconds() {
		// One frame of fire on Enemy1 makes it the hit enemy before Sniper_Enemy is called.
		Run("level 1", "aim Enemy1", "hold X", "frames 1", "release X");
		var fireButton = Find("FireButton").GetComponent<FireButton>();
		// Two calls at the same moment give one ragdoll, since a second swap within 2 seconds does
		// nothing.
		fireButton.Sniper_Enemy();
		fireButton.Sniper_Enemy();
		Run("frames 1");
		Assert.Null(Find("Enemy1"));
		Assert.Equal(1, Count("enemyRegdollPrefab(Clone)"));
		// After 2.1 seconds, a third call adds a second ragdoll even though Enemy1 is already
		// gone.
		Run("wait 2.1");
		fireButton.Sniper_Enemy();
		Assert.Equal(2, Count("enemyRegdollPrefab(Clone)"));
		// Three seconds on, one ragdoll has been removed and one is left.
		Run("wait 3");
		Assert.Equal(1, Count("enemyRegdollPrefab(Clone)"));
	}

	[Fact]
	public void Ammo_and_stance_hide_once_the_level_is_complete_but_reload_and_crosshair_stay() {
		// At the start, the ammo label shows 60 and stance button style 6 is drawn.
		Run("level 1", "frames 1");
		Assert.True(Shown("Label", "12", "60") && Shown("Button", "6"));
		// After Level_End, the ammo label and button styles 6 and 5 are gone, while button style 7
		// and the targetPointer texture remain.
		Run("enter Level_End", "frames 1");
		Assert.False(Shown("Label", "12") || Shown("Button", "6") || Shown("Button", "5"));
		Assert.True(Shown("Button", "7") && Shown("DrawTexture", null, "targetPointer"));
	}

	[Fact]
	public void GameController_shows_help_until_a_key_then_score_best_and_health() {
		// The help screen shows on the first frame, and a key, here Space, hides it.
		Run("pref bestScore=7", "level 1", "frames 1");
		Assert.True(Shown("DrawTexture", null, "Helpscreen"));
		Run("hold Space", "frames 2");
		Assert.False(Shown("DrawTexture", null, "Helpscreen"));
		// Label style 13 shows the score of 0 and style 14 shows the best of 7 read from the pref;
		// clockBG backs the health bar.
		Assert.True(Shown("Label", "13", "0") && Shown("Label", "14", "7") && Shown("DrawTexture", null, "clockBG"));
		// The clockFG width at the starting health is the reference, and it halves once health is
		// set to 500.
		float fullBar = Engine.screen.Single(call => call.text == "clockFG").rect.width;
		Run("set GameController.playerHealth 500", "frames 1");
		Assert.Equal(fullBar / 2, Engine.screen.Single(call => call.text == "clockFG").rect.width, 2);
	}

	[Fact]
	public void GameController_pause_stops_time_and_offers_resume_restart_and_menu() {
		// On Android, the pause button at 40 50 stops time, asks for one ad, hides FireButton and
		// draws button styles 2, 3 and 4 in box 18.
		var lines = Run("platform Android", "level 1", "frames 1", "click 40 50", "frames 2");
		Assert.Equal(0, Time.timeScale);
		Assert.Single(lines, Ad);
		Assert.Null(Find("FireButton"));
		Assert.True(Shown("Box", "18") && Shown("Button", "2") && Shown("Button", "3") && Shown("Button", "4"));
		// Resume at 300 270 restarts time and brings FireButton back.
		Run("click 300 270", "frames 1");
		Assert.Equal(1, Time.timeScale);
		Assert.NotNull(Find("FireButton"));
		// Escape opens the same menu. Restart at 300 400 reloads level 1, and menu at 300 530
		// loads level 0 with time set back to 1.
		Assert.Contains("load level 1", Run("hold Escape", "frames 1", "release Escape", "click 300 400", "frames 1"));
		Assert.Contains("load level 0", Run("frames 1", "hold Escape", "frames 1", "click 300 530", "frames 1"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Death_swaps_in_the_ragdoll_saves_a_beaten_best_and_stops_time_after_half_a_second() {
		// The score is set before death so the saved best can be checked.
		Run("pref Sound Status=True", "level 1", "frames 1", "set GameController.score 3");
		// Within three frames of death, the player is replaced by RAGDOLL and Death_cam, the die
		// sound is logged once and no error line appears.
		var lines = Run("set GameController.playerHealth 0", "frames 3");
		Assert.Null(Find("Player"));
		Assert.NotNull(Find("RAGDOLL"));
		Assert.NotNull(Find("Death_cam"));
		Assert.Single(lines, "sound: Player_DieSound");
		Assert.DoesNotContain(lines, line => line.StartsWith("error"));
		Assert.Equal(3, PlayerPrefs.GetInt("bestScore"));
		Assert.True(Shown("Box", "19") && Shown("Button", "20") && Shown("Button", "4"));
		// Time keeps running for 0.4 seconds and has stopped by 0.5.
		Run("wait 0.4");
		Assert.Equal(1, Time.timeScale);
		Run("wait 0.1");
		Assert.Equal(0, Time.timeScale);
		// On death box 19, retry is at 300 340 and menu at 300 470, and the menu also puts time
		// back to 1.
		Assert.Contains("load level 1", Run("click 300 340", "frames 1"));
		Assert.Contains("load level 0", Run("frames 1", "set GameController.playerHealth 0", "frames 1", "click 300 470", "frames 1"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void GameController_bombs_show_when_picked_up_and_explode_together() => PlayBombs(1);

	[Fact]
	public void GameManager1_resets_its_prefs_pauses_and_records_a_death_once() {
		// The three prefs start at 1 and Bomb1 is forced active before the first frame, to show
		// that GameManager1 resets both on start.
		Run("pref Pause=1", "pref GameOver=1", "pref LevelClear=1", "level 2");
		Engine.scene.First(o => o.name == "Bomb1").activeSelf = true;
		Run("frames 1");
		Assert.Null(Find("Bomb1"));
		Assert.Equal(0, PlayerPrefs.GetInt("Pause") + PlayerPrefs.GetInt("GameOver") + PlayerPrefs.GetInt("LevelClear"));
		Assert.True(Shown("Label", "13", "0"));
		// Pause at 40 50 writes Pause=1 and draws box 18. Then 400 400 resumes, 900 400 restarts
		// and 700 400 goes to the menu.
		Run("click 40 50", "frames 1");
		Assert.Equal(1, PlayerPrefs.GetInt("Pause"));
		Assert.True(Shown("Box", "18"));
		Run("click 400 400", "frames 1");
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("load level 2", Run("click 40 50", "frames 1", "click 900 400", "frames 1"));
		Assert.Contains("load level 0", Run("frames 1", "click 40 50", "frames 1", "click 700 400", "frames 1"));

		// Death writes GameOver=1 and saves the beaten best of 2.
		Run("level 2", "frames 1", "set GameManager1.score 2", "set GameManager1.playerHealth 0", "frames 1");
		Assert.Equal(1, PlayerPrefs.GetInt("GameOver"));
		Assert.Equal(2, PlayerPrefs.GetInt("bestScore"));
		// With GameOver set back to 0 by hand, another frame leaves it at 0, so the death is
		// recorded only once.
		Run("pref GameOver=0", "frames 1");
		Assert.Equal(0, PlayerPrefs.GetInt("GameOver"));
		// On the game-over screen, 850 400 retries and 450 400 returns to the menu.
		Assert.Contains("load level 2", Run("click 850 400", "frames 1"));
		Assert.Contains("load level 0", Run("frames 1", "set GameManager1.playerHealth 0", "frames 1", "click 450 400", "frames 1"));
		// Runs the shared bomb sequence on level 2.
		PlayBombs(2);
	}

	[Fact]
	public void GamePlayControl_pauses_with_a_volume_slider_and_shows_death_and_win_screens() {
		Run("level 3", "frames 1");
		Assert.True(Shown("Label", "31", "0") && !Shown("DrawTexture", null, "Youwin"));
		// Pause at 1180 20 stops time, writes Pause=1 and shows button styles 13, 12 and 14 with a
		// volume slider.
		Run("click 1180 20", "frames 1");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, PlayerPrefs.GetInt("Pause"));
		Assert.True(Shown("Button", "13") && Shown("Button", "12") && Shown("Button", "14") && Shown("HorizontalSlider", null));
		// A click at 844.8 550 on the slider sets Sliderval to 5.
		Run("click 844.8 550", "frames 1");
		Assert.Equal(5, GamePlayControl.Sliderval, 2);
		// With Pause reset by hand, resume at 500 350 restarts time and clears isPause.
		Run("pref Pause=0", "click 500 350", "frames 1");
		Assert.Equal(1, Time.timeScale);
		Assert.False(GamePlayControl.isPause);
		// A second pause does not write Pause again, so the pref stays at 0.
		Run("click 1180 20", "frames 1");
		Assert.Equal(0, PlayerPrefs.GetInt("Pause"));
		// From pause, 800 350 restarts the level and 1100 350 goes to the menu.
		Assert.Contains("load level 3", Run("click 800 350", "frames 1"));
		Assert.Contains("load level 0", Run("frames 1", "click 1180 20", "frames 1", "click 1100 350", "frames 1"));

		// Unlike under GameController, death here stops time on the same frame; it also writes
		// GameOver=1 and saves the beaten best of 4.
		Run("level 3", "frames 1", "set GamePlayControl.score 4", "set GamePlayControl.playerHealth 0", "frames 1");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, PlayerPrefs.GetInt("GameOver"));
		Assert.Equal(4, PlayerPrefs.GetInt("bestScore"));
		Assert.True(Shown("DrawTexture", null, "gameOver"));
		// The death screen and the win screen both use 600 400 to retry and 900 400 for the menu.
		Assert.Contains("load level 3", Run("click 600 400", "frames 1"));
		Assert.Contains("load level 0", Run("frames 1", "set GamePlayControl.playerHealth 0", "frames 1", "click 900 400", "frames 1"));

		Run("level 3", "frames 1", "enter Level_End", "frames 1");
		Assert.True(Shown("DrawTexture", null, "Youwin"));
		// Two frames after the retry the Youwin texture is gone, so the reloaded level does not
		// start out won.
		Assert.Contains("load level 3", Run("click 600 400", "frames 2"));
		Assert.False(Shown("DrawTexture", null, "Youwin"));
		Assert.Contains("load level 0", Run("enter Level_End", "frames 1", "click 900 400", "frames 1"));
	}

	[Fact]
	public void Level_Clear_Script_completes_the_level_with_next_retry_and_menu() {
		// Reaching Level_End logs Level Completed and draws missioncomplete with button styles 22,
		// 20 and 4.
		var lines = Run("level 1", "frames 1", "enter Level_End", "frames 1");
		Assert.Contains("log: Level Completed", lines);
		Assert.True(Shown("DrawTexture", null, "missioncomplete") && Shown("Button", "22") && Shown("Button", "20") && Shown("Button", "4"));
		// Next at 300 270 loads level 2.
		Assert.Contains("load level 2", Run("click 300 270", "frames 1"));
		// Space acts as Next.
		Assert.Contains("load level 2", Run("level 1", "frames 1", "enter Level_End", "hold Space", "frames 1", "release Space"));
		// On the completion screen, 300 400 retries the level.
		Assert.Contains("load level 1", Run("level 1", "frames 1", "enter Level_End", "click 300 400", "frames 1"));
		// The menu button at 300 530 loads level 0 and restores a time scale of 1 after it was set
		// to 0.
		Assert.Contains("load level 0", Run("level 1", "frames 1", "enter Level_End", "set Time.timeScale 0", "click 300 530", "frames 1"));
		Assert.Equal(1, Time.timeScale);
	}
}
