using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests
{
	[Fact]
	public void FullStickRunsAtFourUnitsASecondLessWalksSlowerAndLettingGoStands ()
	{
		Play.Load();
		// The stick is read a frame late, so these two frames come first and all six measured
		// frames move: 4 units a second for 0.1 s is 0.4.
		Level.Step(2, 1, 0, 0);
		float x = Play.Position.x;
		Level.Step(6, 1, 0, 0);
		Assert.Equal(EPlayerState.Running, Play.Player.State);
		Assert.True(Play.Animation.IsPlaying("run"));
		Assert.Equal(0.4f, Play.Position.x - x, 3);

		Level.Step(1, 0.4f, 0, 0);
		x = Play.Position.x;
		Level.Step(6, 0.4f, 0, 0);
		Assert.True(Play.Animation.IsPlaying("walk"));
		// 0.16 over 0.1 s is 1.6 units a second, 0.4 of the full-stick speed, as the stick is 0.4.
		Assert.Equal(0.16f, Play.Position.x - x, 3);

		Level.Step(2, 0, 0, 0);
		Assert.Equal(EPlayerState.Standing, Play.Player.State);
	}

	[Fact]
	public void WalkingOffTheRaisedBoxFallsAndLandsOnTheFloor ()
	{
		Play.Load();
		Play.WalkOffTheBox();
		Assert.Equal(EPlayerState.Standing, Play.Player.State);
		Assert.Equal(1f, Play.Position.y, 3);
	}

	[Fact]
	public void RunningIntoAWallHugsItAndSidlesToItsEnd ()
	{
		Play.Load();
		Play.HugTheWall();
		Assert.Equal(new Vector3(0, 0, 1), Play.Player.Direction);
		// The wall's near face is at z = -4.5, so the player stands 0.1 in front of it.
		Assert.Equal(-4.4f, Play.Position.z, 3);

		// Into the wall and along it: 0.4 of the input along it.
		Level.Step(1, 0.5f, -1, 0);
		float x = Play.Position.x;
		Level.Step(30, 0.5f, -1, 0);
		// Thirty frames are 0.5 s, so 0.1 units is 0.2 units a second for a stick of 0.5 along the
		// wall.
		Assert.Equal(0.1f, Play.Position.x - x, 3);
		Assert.True(Play.Animation.IsPlaying("wall_left"));
		Level.Step(1, -0.5f, -1, 0);
		x = Play.Position.x;
		Level.Step(30, -0.5f, -1, 0);
		Assert.Equal(-0.1f, Play.Position.x - x, 3);
		Assert.True(Play.Animation.IsPlaying("wall_right"));

		// The wall ends at x = 0.
		Level.Step(600, 1, -1, 0);
		// Ten seconds of pushing right end with the player held within 0.3 of the wall's end
		// rather than past it.
		Assert.InRange(Play.Position.x, -0.3f, 0f);
		Assert.True(Play.Animation.IsPlaying("wall_stand"));

		Level.Step(2, 0, 0, 0);
		Assert.Equal(EPlayerState.Standing, Play.Player.State);
	}

	[Fact]
	public void FiringHitsTheOpenEnemyAheadUntilDeadButNotOneBehindAWall ()
	{
		Play.Load();
		Play.WalkOffTheBox();
		GameObject gun = Play.PlayerObject.transform.Find("Gun").gameObject;

		Level.Step(2, 0, 0, 1);
		Assert.Equal(EPlayerState.Shooting, Play.Player.State);
		Assert.False(gun.activeInHierarchy);
		// The ray to the enemy meets its own collider, which doesn't stop the shot.
		Assert.Equal(15, Play.Enemy("OpenEnemy").Health);
		// Each hit takes 5 of the enemy's 20, so four hits kill it within these frames.
		Level.Step(11, 0, 0, 1);
		Assert.True(gun.activeInHierarchy);
		Level.Step(60, 0, 0, 1);
		Player open = Play.Enemy("OpenEnemy");
		Assert.Equal(EPlayerState.Dead, open.State);
		Assert.Equal(0, open.Health);
		Assert.False(((Collider)open.GetComponent(typeof(CharacterController))).enabled);
		// Until now the hidden enemy was outside the cone; now it is in it, behind the wall.
		Assert.Equal(20, Play.Enemy("HiddenEnemy").Health);
		Level.Step(60, 0, -1, 1);
		Assert.Equal(20, Play.Enemy("HiddenEnemy").Health);
		// Out from behind the wall but to the side of the cone, it is still not hit.
		Play.Enemy("HiddenEnemy").transform.position = Play.Position + new Vector3(-1, 0, -3);
		// Placed 1 to the side for 3 ahead, the enemy is about 18 degrees off the aim.
		Level.Step(20, 0, -1, 1);
		Assert.Equal(20, Play.Enemy("HiddenEnemy").Health);

		Level.Step(2, 0, 0, 0);
		Assert.Equal(EPlayerState.Standing, Play.Player.State);
		Assert.False(gun.activeInHierarchy);
	}

	[Fact]
	public void HitsTakeFiveOnceIn0Point9SecondsUntilDeadAndReturnRestarts ()
	{
		Play.Load();
		Play.TriggerAtPlayer().Action = "BulletHit";
		Level.Step(1, 0, 0, 0);
		Assert.Equal(95, Play.Player.Health);
		// The next hit waits 0.9 s, 54 frames, so none comes in these 51 and one comes in the 10
		// after.
		Level.Step(50, 0, 0, 0);
		Assert.Equal(95, Play.Player.Health);
		Level.Step(10, 0, 0, 0);
		Assert.Equal(90, Play.Player.Health);

		Level.Step(1000, 0, 0, 0);
		Assert.Equal(EPlayerState.Dead, Play.Player.State);
		Assert.Equal(0, Play.Player.Health);
		Assert.Contains("\"Press Enter to restart\"", Play.Printed(Engine.DrawGUI));

		GameObject dead = Play.PlayerObject;
		Level.Step(1, 0, 0, 0, "return");
		Assert.NotSame(dead, Play.PlayerObject);
		Assert.Equal(100, Play.Player.Health);
		// The rebuilt scripts start only in this frame, and DrawGUI skips scripts that have not
		// started, so without it the check below would pass with nothing drawn.
		Level.Step(1, 0, 0, 0);
		Assert.DoesNotContain("restart", Play.Printed(Engine.DrawGUI));
	}

	[Fact]
	public void AnAlertTriggerShowsAlertFor15Seconds ()
	{
		Play.Load();
		Trigger trigger = Play.TriggerAtPlayer();
		trigger.Action = "AlertTrigger";
		Level.Step(1, 0, 0, 0);
		Assert.Contains("\"ALERT\"", Play.Printed(Engine.DrawGUI));
		trigger.gameObject.SetActive(false);
		// Fifteen seconds are 900 frames: after 881 the alert still shows, after 911 it no longer
		// does.
		Level.Step(880, 0, 0, 0);
		Assert.Contains("\"ALERT\"", Play.Printed(Engine.DrawGUI));
		Level.Step(30, 0, 0, 0);
		Assert.DoesNotContain("ALERT", Play.Printed(Engine.DrawGUI));
	}

	[Fact]
	public void TheCameraFollowsBehindAndAboveComesNearerAtAWallAndIsPulledInByABox ()
	{
		Play.Load();
		Transform cam = Camera.main.transform;
		cam.position = Vector3.zero;
		// Moved to the origin, the camera has to come back over these 2 s.
		Level.Step(120, 0, 0, 0);
		Assert.Equal(new Vector3(0, 4, -4), cam.position - Play.Position);

		BoxCollider box = new GameObject("Box").AddComponent<BoxCollider>();
		box.transform.position = Play.Position + new Vector3(0, 2, -2);
		// The box spans 1.5 to 2.5 up and 1.5 to 2.5 behind the player, across the line to the
		// camera's usual place.
		box.transform.localScale = new Vector3(4, 1, 1);
		Level.Step(120, 0, 0, 0);
		Assert.Equal(new Vector3(0, 4, -2.4375f), cam.position - Play.Position);

		Play.Load();
		Play.HugTheWall();
		Level.Step(120, 0, -1, 0);
		Assert.Equal(new Vector3(0, 1, 2), Camera.main.transform.position - Play.Position);
	}

	[Fact]
	public void SoundsPlayAtThePlayer ()
	{
		Play.Load();
		Level.Step(1, 0, 0, 0);
		string printed = Play.Printed(() =>
		{
			Level.Step(1, 0, 0, 1);
			Level.Step(1, 1, 0, 1);
			Level.Step(1, 0, 0, 1);
			Level.Step(1, 0, 0, 0);
			Level.Step(1, 0, 0, 0);
			// As the walk and run animations' footstep event does.
			Play.PlayerObject.SendMessage("PlayFootStepSound");
		});
		string[] sounds = { "ClothSfx", "FootTurnSfx", "FootFinalSfx", "ClothReversedSfx", "FootStepSfx" };
		// Every sound is at the player's starting point on the raised box, one line each, in the
		// order the steps make them.
		Assert.Equal(sounds.Select(s => $"Sound {s} at (0.00, 1.50, 0.00)"), printed.TrimEnd().Split('\n'));
	}
}
