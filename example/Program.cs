// The example: plays the engine's part for the level in Level.cs, on input read from standard
// input, one step a line: frames horizontal vertical fire [key].
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

Engine.levels[Level.Name] = Level.Build;
Engine.Load(Level.Name);
// As the editor's scene view would draw it.
Engine.DrawGizmos();

string line;
while ((line = Console.ReadLine()) != null)
{
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0 || words[0].StartsWith('#'))
		continue;
	float[] axes = new float[3];
	if (words.Length is < 4 or > 5 || !int.TryParse(words[0], out int frames) || frames < 0 ||
		!Enumerable.Range(0, 3).All(i => float.TryParse(words[i + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out axes[i])))
	{
		Console.Error.WriteLine($"skipped, not 'frames horizontal vertical fire [key]': {line}");
		continue;
	}
	Level.Step(frames, axes[0], axes[1], axes[2], words.ElementAtOrDefault(4));

	GameObject player = GameObject.FindWithTag("Player");
	Player p = (Player)player.GetComponent(typeof(Player));
	var enemies = GameObject.FindGameObjectsWithTag("Enemy").Select(e => $"{e.name} {((Player)e.GetComponent(typeof(Player))).Health}");
	Console.WriteLine($"t {Time.time:F2}: {p.State} at {player.transform.position} facing {p.Direction}, Health {p.Health}, " +
		$"anim {player.GetComponent(typeof(Animation))}, camera at {Camera.main.transform.position}, enemies: {string.Join(", ", enemies)}");
	Engine.DrawGUI();
}
