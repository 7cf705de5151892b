// The level that the example runs, made in code from the project's scripts and the engine
// stand-in's objects, as the engine would load it from a scene. Positions (x right, y up, z ahead;
// the floor's top is at y = 0; a character's position is its centre, 1 unit above its feet):
//   floor          centre (0, -0.5, 0), 40 x 1 x 40
//   raised box     centre (0, 0.25, 0), 4 x 0.5 x 4: its top at y = 0.5, x and z from -2 to 2
//   player         (0, 1.5, 0), on the raised box
//   wall           centre (-2, 1.5, -5), 4 x 3 x 1: x from -4 to 0, z from -5.5 to -4.5
//   open enemy     (-8, 1, 0)
//   hidden enemy   (-2, 1, -8), behind the wall
//   alert trigger  centre (3, 1, -4), 2 x 2 x 2
//   hazard         centre (6, 1, -4), 2 x 2 x 2: a Trigger sending BulletHit
//   spawner        (8, 1, 8): an enemy 2 s after the start, then one each 10 s
//   waypoint       (8, 0.5, -8)
//   camera         (0, 5.5, -4)
using System.Reflection;
using UnityEngine;

public static class Level
{
	public const string Name = "Level";

	public static void Build ()
	{
		Box("Floor", new Vector3(0, -0.5f, 0), new Vector3(40, 1, 40));
		Box("RaisedBox", new Vector3(0, 0.25f, 0), new Vector3(4, 0.5f, 4));
		Box("Wall", new Vector3(-2, 1.5f, -5), new Vector3(4, 3, 1));

		GameObject player = Character("Player", "Player", new Vector3(0, 1.5f, 0), 100);
		player.AddComponent<PlayerInputCamera>();
		Sounds(player.GetComponent(typeof(Player)));
		Sounds(player.AddComponent<PlayerAnimationEvents>());
		Child(Child(Child(Child(player, "player"), "Armature"), "Base"), "Belly");
		Child(player, "Gun").AddComponent<ShootRoot>();

		Character("OpenEnemy", "Enemy", new Vector3(-8, 1, 0), 20);
		Character("HiddenEnemy", "Enemy", new Vector3(-2, 1, -8), 20);

		Trigger("AlertTrigger", new Vector3(3, 1, -4)).Action = "AlertTrigger";
		Trigger("Hazard", new Vector3(6, 1, -4)).Action = "BulletHit";

		Spawner spawner = new GameObject("Spawner").AddComponent<Spawner>();
		spawner.transform.position = new Vector3(8, 1, 8);
		spawner.Prefab = Engine.Prefab(Character("Enemy", "Enemy", Vector3.zero, 20));
		spawner.Timeout = 2;
		spawner.Repeat = 10;

		new GameObject("Waypoint").AddComponent<WaypointGizmo>().transform.position = new Vector3(8, 0.5f, -8);

		GameObject cam = new GameObject("Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>().transform.position = new Vector3(0, 5.5f, -4);

		HeadsUpDisplay hud = new GameObject("HUD").AddComponent<HeadsUpDisplay>();
		hud.texHbar = new Texture2D { name = "HealthBar" };
		hud.texHbarOverlay = new Texture2D { name = "HealthBarOverlay" };
	}

	/// <summary>Holds the stick and fire for a number of frames; key goes down on the first.</summary>
	public static void Step (int frames, float horizontal, float vertical, float fire, string key = null)
	{
		Input.axes["Horizontal"] = horizontal;
		Input.axes["Vertical"] = vertical;
		Input.axes["Fire1"] = fire;
		if (key != null)
			Input.keysDown.Add(key);
		for (int i = 0; i < frames; i++)
			Engine.Frame();
	}

	static void Box (string name, Vector3 position, Vector3 size)
	{
		BoxCollider box = new GameObject(name).AddComponent<BoxCollider>();
		box.transform.position = position;
		box.transform.localScale = size;
	}

	static GameObject Character (string name, string tag, Vector3 position, float health)
	{
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.position = position;
		go.AddComponent<Player>().Health = health;
		go.AddComponent<CharacterController>();
		go.AddComponent<Animation>();
		return go;
	}

	static GameObject Child (GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	static Trigger Trigger (string name, Vector3 position)
	{
		Trigger trigger = new GameObject(name).AddComponent<Trigger>();
		trigger.transform.position = position;
		trigger.transform.localScale = new Vector3(2, 2, 2);
		return trigger;
	}

	/// <summary>An AudioClip named after each sound field.</summary>
	static void Sounds (Component script)
	{
		foreach (FieldInfo f in script.GetType().GetFields())
			if (f.FieldType == typeof(AudioClip))
				f.SetValue(script, new AudioClip { name = f.Name });
	}
}
