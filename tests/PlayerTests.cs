/*
 * Checks the player controller through host commands: camera keys, moving, jumping and firing in
 * the three views, the timer, lives and respawns, checkpoints, coins, a moving platform and the
 * end screens. JumpsAndFires runs one jump and gun check with each view's own inputs. Frames are
 * 0.02 s, and Play.Level's frame counts in the times.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests
{
	static string Cameras() => string.Join(" ", new[] { "SideCamera", "TopCamera", "FirstCamera" }.Where(n => Play.Get<Camera>(n).enabled));

	// Grounded, the jump key sets the vertical speed; the fire input starts and stops the gun.
	static void JumpsAndFires(PlayerController player, string jump, string fire, string stop)
	{
		// Touching Ground grounds the player first; 8 is the jumpStrength set in BuildLevel.
		Play.Do("touch Player Ground", jump, "frames 1");
		Assert.Equal(8, player.soldier.velocity.y);
		Play.Do(fire, "frames 1");
		Assert.True(player.gun.isFiring);
		Play.Do(stop, "frames 1");
		Assert.False(player.gun.isFiring);
	}

	[Fact]
	public void Keys_1_2_3_enable_exactly_one_camera()
	{
		Play.Level();
		Assert.Equal("SideCamera", Cameras());
		Play.Do("press Alpha2", "frames 1", "release Alpha2");
		Assert.Equal("TopCamera", Cameras());
		Play.Do("press Alpha3", "frames 1", "release Alpha3");
		Assert.Equal("FirstCamera", Cameras());
		Play.Do("press Alpha1", "frames 1");
		Assert.Equal("SideCamera", Cameras());
	}

	[Fact]
	public void Side_view_walks_on_z_100_jumps_only_when_grounded_and_fires_while_space_is_held()
	{
		var player = Play.Level();
		Play.Do("put Player 0 25 90", "press RightArrow", "frames 50");
		// 50 frames at moveSpeed 5 is 5 units, and the z of 90 given by put is back at 100.
		Assert.Equal("(5.00, 25.00, 100.00)", Play.At("Player"));
		Assert.Equal("(1.00, 0.00, 0.00)", Play.Facing("Player"));
		Play.Do("release RightArrow", "press LeftArrow", "frames 50");
		Assert.Equal("(0.00, 25.00, 100.00)", Play.At("Player"));
		Assert.Equal("(-1.00, 0.00, 0.00)", Play.Facing("Player"));
		Play.Do("press UpArrow", "frames 1", "release UpArrow");
		Assert.Equal(0, player.soldier.velocity.y);
		JumpsAndFires(player, "press UpArrow", "press Space", "release Space");
	}

	[Fact]
	public void Top_down_drives_x_and_minus_z_turns_to_the_pointer_jumps_and_fires_with_the_button()
	{
		var player = Play.Level();
		// A vertical speed of 3 is set first to show that top-down moves keep it. Vertical drives
		// -z and Horizontal drives +x, each at 5.
		player.soldier.velocity = new Vector3(0, 3, 0);
		Play.Do("press Alpha2", "axis Vertical 1", "axis Horizontal 1", "mouse 800 300", "frames 2");
		Assert.Equal("(5.00, 3.00, -5.00)", player.soldier.velocity.ToString());
		// Seen by the top camera, the pointer at the middle of the screen's right edge lies
		// towards -z from the player.
		Assert.Equal("(0.00, 0.00, -1.00)", Play.Facing("Player"));
		JumpsAndFires(player, "press Space", "button down", "button up");
	}

	[Fact]
	public void First_person_confines_the_cursor_turns_pitches_within_35_degrees_moves_jumps_and_fires()
	{
		var player = Play.Level();
		Play.Do("press Alpha3", "frames 1", "axis Mouse X 18", "frames 1", "axis Mouse X 0");
		Assert.Equal(CursorLockMode.Confined, Cursor.lockState);
		// One frame of Mouse X 18 turns the player a quarter turn, from +x to -z.
		Assert.Equal("(0.00, 0.00, -1.00)", Play.Facing("Player"));
		Play.Do("axis Mouse Y 1", "frames 10", "axis Mouse Y 0");
		// Ten frames of Mouse Y 1 stop at the 35 degree limit: (0, sin 35, -cos 35).
		Assert.Equal("(0.00, 0.57, -0.82)", Play.Facing("FirstCamera"));
		Play.Do("axis Vertical 1", "frames 2");
		Assert.Equal("(0.00, 0.00, -5.00)", player.soldier.velocity.ToString());
		JumpsAndFires(player, "press Space", "button down", "button up");
	}

	[Fact]
	public void The_timer_label_counts_minutes_and_seconds()
	{
		Play.Level();
		Play.Do("frames 3060");
		// 3060 frames plus Play.Level's one make 61.22 s.
		Assert.Equal("01:01", Play.Label("Timer"));
	}

	[Fact]
	public void A_fall_costs_a_life_and_respawns_at_the_respawn_point()
	{
		Play.Level();
		// y 22 is below the ground at y 23. The player respawns at Start, (0, 24, 100), and lives
		// drop from 3 to 2.
		Play.Do("put Player 3 22 100", "frames 1");
		Assert.Equal("2", Play.Label("Lives"));
		Assert.Equal("(0.00, 24.00, 100.00)", Play.At("Player"));
	}

	[Fact]
	public void An_enemy_shot_costs_a_life_and_puts_the_player_above_the_touched_checkpoint()
	{
		Play.Level();
		// At x 12 the player is 3 units from the enemy, close enough for a shot. The touched
		// checkpoint at (20, 24, 100) becomes the respawn point, and the player returns one unit
		// above it.
		Play.Do("touch Player Checkpoint", "put Player 12 25 100", "frames 2", "touch Player EnemyShot(Clone)");
		Assert.Equal("2", Play.Label("Lives"));
		Assert.Equal("(20.00, 25.00, 100.00)", Play.At("Player"));
	}

	[Fact]
	public void Losing_the_last_life_saves_time_and_score_and_the_end_screen_shows_the_loss_once()
	{
		Play.Level();
		Play.Do("touch Player Coin", "put Player 0 0 100", "frames 1", "put Player 0 0 100", "frames 1", "put Player 0 0 100", "frames 1");
		// Three falls use up all 3 lives. 0.08 s is the four frames run, counting Play.Level's,
		// and the coin gives a score of 1.
		Assert.Equal(0.08f, PlayerPrefs.GetFloat("DTime"), 3);
		Assert.Equal(1, PlayerPrefs.GetInt("DScore"));
		// One more frame shows the loss on the end screen, which deletes the keys so the loss
		// shows only once.
		Play.Do("frames 1");
		Assert.StartsWith("Sorry!", Play.Label("Message"));
		Assert.Equal("Final Score: 1", Play.Label("Score"));
		Assert.False(PlayerPrefs.HasKey("DTime") || PlayerPrefs.HasKey("DScore"));
	}

	[Fact]
	public void A_checkpoint_turns_green_and_grounds_the_player()
	{
		var player = Play.Level();
		Play.Do("touch Player Checkpoint");
		Assert.Equal(Color.green, Play.Get<Renderer>("Checkpoint").material.color);
		Assert.True(player.isGrounded);
	}

	[Fact]
	public void A_coin_is_hidden_and_the_score_label_shows_one_more()
	{
		Play.Level();
		var coin = Program.Find("Coin");
		Play.Do("touch Player Coin", "frames 1");
		Assert.False(coin.activeSelf);
		Assert.Equal("1", Play.Label("Score"));
	}

	[Fact]
	public void A_moving_platform_grounds_and_carries_the_player_until_it_is_left()
	{
		var player = Play.Level();
		Play.Do("touch Player Lift", "put Lift 10 30 100");
		Assert.True(player.isGrounded);
		// Moving the lift from y 24 to 30 moves the player from 25 to 31 with no frame run.
		Assert.Equal("(0.00, 31.00, 100.00)", Play.At("Player"));
		Play.Do("leave Player Lift", "put Lift 10 24 100", "press UpArrow", "frames 1");
		// After leaving, the lift moves alone, and UpArrow does not jump because the player is no
		// longer grounded.
		Assert.Equal("(0.00, 31.00, 100.00)", Play.At("Player"));
		Assert.Equal(0, player.soldier.velocity.y);
	}

	[Fact]
	public void The_goal_saves_the_win_the_end_screen_shows_it_and_esc_returns_to_a_new_game()
	{
		Play.Level();
		Play.Do("touch Player Coin", "frames 110", "touch Player Goal");
		Play.Do("frames 2");
		Assert.StartsWith("Thank You", Play.Label("Message"));
		// 110 frames plus Play.Level's one are 2.22 s, shown as 00:02.
		Assert.Equal("Game Time: 00:02", Play.Label("Time"));
		Assert.Equal("Final Score: 1", Play.Label("Score"));
		Assert.Equal("Remaining Lives: 3", Play.Label("Lives"));
		Assert.False(PlayerPrefs.HasKey("WinTime") || PlayerPrefs.HasKey("WinScore") || PlayerPrefs.HasKey("WinLives"));
		Play.Do("press Escape", "frames 1");
		Assert.Equal("MainMenu", Engine.activeScene);
		Play.Do("click Play");
		Assert.Equal(0, ScoreManager.score);
	}
}
