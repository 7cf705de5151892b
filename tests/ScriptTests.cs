/*
 * Tests that build a level through Play.Load, advance it with Level.Step and then check what its
 * scripts did. They look at the messages a Receiver got, at how many Enemy-tagged objects exist,
 * and at the draw calls that Play.Printed captures.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ScriptTests
{
	/// <summary>A script of the test's own that keeps the messages it gets.</summary>
	public class Receiver : MonoBehaviour
	{
		public List<string> Got = new List<string>();
		public void Ping (string param) { Got.Add(param); }
	}

	/// <summary>
	/// Returns the new Receiver so the test can read its Got list after stepping.
	/// </summary>
	static Receiver At (string tag, Vector3 position)
	{
		GameObject go = new GameObject(tag) { tag = tag };
		go.transform.position = position;
		return go.AddComponent<Receiver>();
	}

	[Fact]
	public void ATriggerMessagesObjectsWithItsTagInsideItsScaledRotatedBox ()
	{
		// These are declared outside the setup lambda so the assertions after Play.Load can read
		// them.
		Receiver inside = null, outside = null, otherTag = null, once = null;
		Play.Load(() =>
		{
			Trigger trigger = new GameObject("Trigger").AddComponent<Trigger>();
			// Turned to face +x, the box's long local x runs along z.
			trigger.transform.rotation = Quaternion.LookRotation(new Vector3(1, 0, 0));
			trigger.transform.localScale = new Vector3(4, 1, 1);
			trigger.Action = "Ping";
			trigger.Param = "p";
			// With the x scale of 4 along z, the box reaches 2 each side, so z = 1.5 is inside.
			inside = At("Player", new Vector3(0, 0, 1.5f));
			// The box is only 1 wide across x, half-width 0.5, so x = 1.5 is outside even with the
			// right tag.
			outside = At("Player", new Vector3(1.5f, 0, 0));
			otherTag = At("Enemy", new Vector3(0, 0, 1));

			Trigger onceTrigger = new GameObject("Once").AddComponent<Trigger>();
			onceTrigger.transform.position = new Vector3(10, 0, 0);
			onceTrigger.Tag = "Enemy";
			onceTrigger.Action = "Ping";
			// No Param is set here, so the single message carries "" even over three frames.
			onceTrigger.Once = true;
			once = At("Enemy", new Vector3(10, 0, 0));
		});
		Level.Step(3, 0, 0, 0);
		// The trigger fires on every one of the three stepped frames.
		Assert.Equal(new[] { "p", "p", "p" }, inside.Got);
		Assert.Empty(outside.Got);
		Assert.Empty(otherTag.Got);
		Assert.Equal(new[] { "" }, once.Got);

		Play.Load();
		Play.TriggerAtPlayer();
		Assert.Contains("Debug.Log Action", Play.Printed(() => Level.Step(1, 0, 0, 0)));
	}

	[Fact]
	public void ASpawnerCopiesItsPrefabAfterTimeoutThenEachRepeat ()
	{
		Spawner spawner = null;
		Play.Load(() =>
		{
			spawner = new GameObject("Spawner").AddComponent<Spawner>();
			spawner.Prefab = Engine.Prefab(new GameObject("Enemy") { tag = "Enemy" });
			spawner.Timeout = 0.5f;
			spawner.Repeat = 1;
		});
		// The counts fit 60 frames a second: first copy at 30 frames, next at 90. So 28 gives 0,
		// 38 gives 1, 88 still 1 and 108 gives 2.
		int Spawned (int frames)
		{
			Level.Step(frames, 0, 0, 0);
			return GameObject.FindGameObjectsWithTag("Enemy").Length;
		}
		Assert.Equal(0, Spawned(28));
		Assert.Equal(1, Spawned(10));
		Assert.Equal(1, Spawned(50));
		Assert.Equal(2, Spawned(20));

		// The copy already timed for frame 150 still comes, then spawning stops.
		spawner.Repeat = 0;
		Assert.Equal(3, Spawned(70));
		Assert.Equal(3, Spawned(200));
		spawner.gameObject.SendMessage("Action");
		Assert.Equal(4, Spawned(2));
		Assert.Equal(4, Spawned(100));
	}

	[Fact]
	public void TheHealthBarIsHealthPercentOfItsWidth ()
	{
		Play.Load();
		Play.Player.Health = 50;
		Level.Step(1, 0, 0, 0);
		// 671 wide on a 1400 short side, drawn on a 1080 one.
		Assert.Contains("GUI.DrawTexture HealthBar (x:22.00, y:22.00, width:258.81, height:29.31)", Play.Printed(Engine.DrawGUI));
	}

	[Fact]
	public void TriggersAndWaypointsDrawAUnitWireCubeUnderTheirMatrix ()
	{
		Play.Load();
		// Each matrix's last column is the object's position and its diagonal is its scale.
		Assert.Equal(new[]
		{
			"Gizmos.DrawWireCube (0.00, 0.00, 0.00) size (1.00, 1.00, 1.00) RGBA(0.800, 0.200, 0.000, 0.500) under [2.00 0.00 0.00 3.00; 0.00 2.00 0.00 1.00; 0.00 0.00 2.00 -4.00; 0.00 0.00 0.00 1.00]",
			"Gizmos.DrawWireCube (0.00, 0.00, 0.00) size (1.00, 1.00, 1.00) RGBA(0.800, 0.200, 0.000, 0.500) under [2.00 0.00 0.00 6.00; 0.00 2.00 0.00 1.00; 0.00 0.00 2.00 -4.00; 0.00 0.00 0.00 1.00]",
			"Gizmos.DrawWireCube (0.00, 0.00, 0.00) size (1.00, 1.00, 1.00) RGBA(0.900, 0.800, 0.000, 0.200) under [1.00 0.00 0.00 8.00; 0.00 1.00 0.00 0.50; 0.00 0.00 1.00 -8.00; 0.00 0.00 0.00 1.00]",
		}, Play.Printed(Engine.DrawGizmos).TrimEnd().Split('\n'));
	}
}
