/*
 * Checks rules that cut across the scripts by driving levels through text commands. Each test then
 * asserts on static script fields, saved prefs, the returned log lines and the GUI calls of the
 * last frame. Every test inherits the fresh start from Play, so static counters such as hit totals
 * and rounds begin at their first values. Several tests loop over levels with a set of screen
 * coordinates for each, because each level's buttons sit in different places.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules that the scripts rest on.</summary>
public class RuleTests : Play {
	[Fact]
	public void Hits_on_all_enemies_count_together_and_the_tenth_kills_the_one_hit() {
		// Five frames on Enemy1 and five on Enemy2 make ten hits in one shared count, so the tenth
		// lands on Enemy2 and kills it while Enemy1 only plays its hit reaction.
		Run("level 1", "aim Enemy1", "hold X", "frames 5", "aim Enemy2", "frames 5", "release X");
		Assert.Equal("Daying_on_back", Find("Enemy2").animation.playing);
		Assert.Equal("Knocked_backward", Find("Enemy1").animation.playing);
		// Both counters read zero after the kill, so the shared count starts again from nothing.
		Assert.Equal(0, StaticEnemyAI.hits + SniperEnemy2.hits);
		Assert.Equal(1, GameController.score);
	}

	[Fact]
	public void Fire_sound_plays_at_most_every_tenth_of_a_second_and_only_with_sound_on() {
		// Ten held frames spend ten of the 60 starting rounds, yet the fire sound is logged only
		// twice.
		var lines = Run("pref Sound Status=True", "level 1", "hold X", "frames 10");
		Assert.Equal(50, Gun.currentRounds);
		Assert.Equal(2, lines.Count(line => line == "sound: FiringSound"));
		// With sound off, ten more frames still spend rounds, 50 down to 40, but log no sound.
		lines = Run("pref Sound Status=False", "frames 10");
		Assert.Equal(40, Gun.currentRounds);
		Assert.DoesNotContain("sound: FiringSound", lines);
	}

	[Fact]
	public void On_a_device_a_touch_on_the_shoot_button_fires_a_round_a_frame_and_elsewhere_none() {
		// Touches use screen coordinates with y up, so 1170 90 lies near the bottom right, while
		// 600 400 sits mid-screen and fires nothing.
		Run("platform Android", "level 1", "frames 1", "touch 600 400", "frames 3");
		Assert.Equal(60, Gun.currentRounds);
		Run("touch 1170 90", "frames 3");
		Assert.Equal(57, Gun.currentRounds);
		Assert.Equal(57, FireButton.bulletCount);
	}

	[Fact]
	public void Reload_button_refills_at_2_5_seconds_before_firing_unlocks_at_3() {
		// Although X is held, the reload click keeps the count at 60 through 2.4 seconds.
		Run("level 1", "frames 1", "click 1200 530", "frames 1", "hold X", "wait 2.4");
		Assert.Equal(60, Gun.currentRounds);
		// By 2.6 seconds the refill has set the count to 10.
		Run("wait 0.2");
		Assert.Equal(10, Gun.currentRounds);
		// At 2.9 seconds firing is still locked, so the count stays at 10.
		Run("wait 0.3");
		Assert.Equal(10, Gun.currentRounds);
		// Past 3 seconds firing resumes, and the held X spends rounds from the 10.
		Run("wait 0.2");
		Assert.InRange(Gun.currentRounds, 1, 9);
	}

	[Fact]
	public void Best_score_is_saved_only_when_beaten() {
		foreach (var (level, manager) in new[] { (1, "GameController"), (2, "GameManager1"), (3, "GamePlayControl") }) {
			// A score of 3 never beats the saved 5, so a death under each of the three managers
			// leaves bestScore at 5.
			Run("pref bestScore=5", "level " + level, "frames 1", $"set {manager}.score 3", $"set {manager}.playerHealth 0", "frames 1");
			Assert.Equal(5, PlayerPrefs.GetInt("bestScore"));
		}
	}

	[Fact]
	public void Ads_are_asked_for_only_off_the_desktop_and_once_a_death() {
		// On the desktop, a pause, a resume and a death log no ad request.
		var lines = Run("level 1", "frames 1", "click 40 50", "frames 1", "click 300 270", "frames 1", "set GameController.playerHealth 0", "frames 3");
		Assert.DoesNotContain(Ad, lines);
		// On Android, a death held over three frames asks for an ad once, not once a frame.
		lines = Run("platform Android", "level 1", "frames 1", "set GameController.playerHealth 0", "frames 3");
		Assert.Single(lines, Ad);
	}

	[Fact]
	public void Next_of_Script2_and_Script3_goes_to_levels_5_and_6_whatever_the_level() {
		// Next leads from level 6 to 5 and from level 4 to 6, so its target is fixed for each
		// script rather than the current level plus one.
		Assert.Contains("load level 5", Run("level 6", "frames 1", "enter Level_End", "frames 1", "click 640 290", "frames 1"));
		Assert.Contains("load level 6", Run("level 4", "frames 1", "enter Level_End", "frames 1", "click 640 290", "frames 1"));
	}

	[Fact]
	public void Retry_clears_LevelCompleted_so_the_reloaded_level_is_played() {
		foreach (var (level, retry) in new[] { (1, "300 400"), (6, "640 420"), (4, "640 420"), (5, "640 330") }) {
			Run("level " + level, "frames 1", "enter Level_End", "frames 1");
			// Two frames let the reloaded level draw. The missing missioncomplete texture shows
			// the completed flag was cleared.
			Assert.Contains("load level " + level, Run("click " + retry, "frames 2"));
			Assert.False(Shown("DrawTexture", null, "missioncomplete"));
		}
	}

	[Fact]
	public void Script1_and_Script4_offer_retry_and_menu_but_no_next() {
		foreach (var (level, retry, menu) in new[] { (2, "300 340", "300 470"), (5, "640 330", "640 490") }) {
			Run("level " + level, "frames 1", "enter Level_End", "frames 1");
			// Level 1's completion screen draws button style 22 along with 20 and 4, but these two
			// levels leave it out.
			Assert.True(Shown("DrawTexture", null, "missioncomplete") && Shown("Button", "20") && Shown("Button", "4"));
			Assert.False(Shown("Button", "22"));
			Assert.Contains("load level " + level, Run("click " + retry, "frames 1"));
			// Time.timeScale is set to 0 before the menu click, so the later check shows the menu
			// button puts it back to 1.
			Assert.Contains("load level 0", Run("frames 1", "enter Level_End", "set Time.timeScale 0", "click " + menu, "frames 1"));
			Assert.Equal(1, Time.timeScale);
		}
	}
}
