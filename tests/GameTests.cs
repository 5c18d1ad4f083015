/*
 * Drives the game through Program and Play and checks the menu buttons, the gun, the enemy, the
 * goal, the follow camera and the end screen. Each test rebuilds the scene first, and Play.Level
 * also runs one frame, which counts in the timings below.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	[Fact]
	public void Quit_asks_to_quit_and_play_loads_the_level()
	{
		Program.Start();
		Program.Do("click Quit");
		Assert.True(Application.quitAsked);
		Program.Do("click Play");
		Assert.Equal("Level", Engine.activeScene);
	}

	[Fact]
	public void The_gun_fires_once_per_rate_of_fire_while_held_and_bullets_fly_forward_for_one_and_a_half_seconds()
	{
		Play.Level();
		Play.Do("press Space", "frames 20");
		Assert.Equal(2, Play.Count("PBullet(Clone)"));
		// 7.20 is 18 frames of 0.02 s at bulletSpeed 20 along +x from x 0. At reads the oldest
		// clone, since Find goes in creation order.
		Assert.Equal("(7.20, 25.00, 100.00)", Play.At("PBullet(Clone)"));
		Play.Do("release Space", "frames 60");
		Assert.Equal(1, Play.Count("PBullet(Clone)"));
		// Releasing resets the cooldown: the next press shoots at once.
		Play.Do("press Space", "frames 2");
		Assert.Equal(2, Play.Count("PBullet(Clone)"));
	}

	[Fact]
	public void An_enemy_faces_the_player_fires_within_7_units_and_a_player_bullet_removes_it_for_2_points()
	{
		Play.Level();
		Assert.Equal("(-1.00, 0.00, 0.00)", Play.Facing("Enemy"));
		// x 9 is 6 units from the enemy at x 15, which is within 7; x 0 is 15 units away.
		Play.Do("put Player 9 25 100", "frames 2");
		Assert.Equal(1, Play.Count("EnemyShot(Clone)"));
		Play.Do("put Player 0 25 100", "frames 60");
		Assert.Equal(1, Play.Count("EnemyShot(Clone)"));
		Play.Do("touch EnemyShot(Clone) Enemy", "frames 1");
		Assert.Equal(1, Play.Count("Enemy"));
		Play.Do("press Space", "frames 2");
		var bullet = Program.Find("PBullet(Clone)");
		Play.Do("touch PBullet(Clone) Enemy", "frames 1");
		Assert.False(bullet.activeSelf);
		Assert.Equal(2, ScoreManager.score);
		Assert.Equal(0, Play.Count("Enemy"));
	}

	[Fact]
	public void The_goal_spins_72_degrees_a_second_and_switches_its_material_every_5_seconds()
	{
		Play.Level();
		var goal = Play.Get<GoalScript>("Goal");
		Play.Do("frames 24");
		// With Play.Level's frame this makes 25 frames, or 0.5 s, which is 36 degrees: (sin 36, 0,
		// cos 36). The later totals of 275 and 525 frames are 5.5 s and 10.5 s.
		Assert.Equal("(0.59, 0.00, 0.81)", Play.Facing("Goal"));
		Assert.Same(goal.goalShade[0], goal.rend.material);
		Play.Do("frames 250");
		Assert.Same(goal.goalShade[1], goal.rend.material);
		Play.Do("frames 250");
		Assert.Same(goal.goalShade[0], goal.rend.material);
	}

	[Fact]
	public void The_follow_camera_keeps_its_starting_offset()
	{
		Play.Level();
		Play.Do("press RightArrow", "frames 50");
		// 50 frames at moveSpeed 5 is 5 units along x.
		Assert.Equal("(5.00, 27.00, 88.00)", Play.At("Main Camera"));
	}

	[Fact]
	public void The_end_screen_shows_a_win_over_leftover_loss_keys_and_nothing_without_keys()
	{
		Play.Level();
		PlayerPrefs.SetFloat("DTime", 9);
		PlayerPrefs.SetInt("DScore", 9);
		Play.Do("touch Player Goal", "frames 2");
		Assert.StartsWith("Thank You", Play.Label("Message"));
		Play.Level();
		SceneManager.LoadScene("EndScreen");
		Play.Do("frames 2");
		Assert.Equal("", Play.Label("Message"));
	}
}
