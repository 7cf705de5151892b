using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's scene is global, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the scripts as the example does: a level is loaded, then frames run on input.</summary>
static class Play
{
	/// <summary>Loads the example's level, or a level of the test's own objects, with the stick let go.</summary>
	public static void Load (Action build = null)
	{
		Engine.levels["Test"] = build ?? Level.Build;
		Engine.Load("Test");
		Level.Step(0, 0, 0, 0);
	}

	public static GameObject PlayerObject => GameObject.FindWithTag("Player");
	public static Player Player => (Player)PlayerObject.GetComponent(typeof(Player));
	public static Vector3 Position => PlayerObject.transform.position;
	public static Animation Animation => (Animation)PlayerObject.GetComponent(typeof(Animation));
	public static Player Enemy (string name) =>
		(Player)GameObject.FindGameObjectsWithTag("Enemy").First(e => e.name == name).GetComponent(typeof(Player));

	/// <summary>The states that the player passes through, one frame at a time.</summary>
	public static List<EPlayerState> States (int frames, float horizontal, float vertical)
	{
		var states = new List<EPlayerState>();
		for (int i = 0; i < frames; i++)
		{
			Level.Step(1, horizontal, vertical, 0);
			if (states.LastOrDefault() != Player.State || states.Count == 0)
				states.Add(Player.State);
		}
		return states;
	}

	/// <summary>Walks the player off the raised box to the left, onto the floor.</summary>
	public static void WalkOffTheBox ()
	{
		// The player reads the stick a frame after it moves, so it stands for one frame first.
		Assert.Equal(new[] { EPlayerState.Standing, EPlayerState.Running, EPlayerState.Falling, EPlayerState.Landing, EPlayerState.Standing, EPlayerState.Running },
			States(100, -0.4f, 0));
		Level.Step(2, 0, 0, 0);
	}

	/// <summary>Then runs it back into the wall behind.</summary>
	public static void HugTheWall ()
	{
		WalkOffTheBox();
		Level.Step(80, 0, -1, 0);
		Assert.Equal(EPlayerState.WallHug, Player.State);
	}

	/// <summary>A trigger of the test's own, at the player.</summary>
	public static Trigger TriggerAtPlayer ()
	{
		Trigger trigger = new GameObject("Trigger").AddComponent<Trigger>();
		trigger.transform.position = Position;
		return trigger;
	}

	/// <summary>What the stand-in prints while act runs: sounds, drawing, spawns.</summary>
	public static string Printed (Action act)
	{
		TextWriter was = Console.Out;
		var printed = new StringWriter();
		Console.SetOut(printed);
		try { act(); }
		finally { Console.SetOut(was); }
		return printed.ToString();
	}
}
