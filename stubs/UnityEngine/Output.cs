// A plain stand-in for the game engine's animation, sound and drawing. Nothing is rendered or played:
// each call prints what it was asked to play or draw, and where. Not the engine itself: see the README.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AnimationState
	{
		public int layer;
		public bool enabled;
		public float weight, speed = 1f;
		/// <summary>No bones move here, so there is nothing to restrict the clip to.</summary>
		public void AddMixingTransform (Transform mix) { }
	}

	/// <summary>Records which clip each layer now plays.</summary>
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		readonly SortedDictionary<int, string> playing = new SortedDictionary<int, string>();

		public AnimationState this[string clip] => states.TryGetValue(clip, out AnimationState s) ? s : states[clip] = new AnimationState();
		public void CrossFade (string clip, float fadeLength) { playing[this[clip].layer] = clip; }
		public bool IsPlaying (string clip) => playing.ContainsValue(clip);
		public override string ToString () => string.Join("+", playing.Values);
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) { Console.WriteLine($"Sound {clip?.name} at {position}"); }
	}

	public class Texture2D : Object { }

	public class Font : Object { }

	public enum TextAnchor { MiddleCenter }

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public Font font;
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI
	{
		public static Color color = Color.white;
		// Each group's origin on the screen, and the rectangle it clips to.
		static readonly Stack<(float x, float y, Rect clip)> groups = new Stack<(float, float, Rect)>();

		public static void BeginGroup (Rect position)
		{
			var (x, y, _) = Top;
			groups.Push((x + position.x, y + position.y, OnScreen(position)));
		}
		public static void EndGroup () { groups.Pop(); }
		public static void DrawTexture (Rect position, Texture2D image) { Console.WriteLine($"GUI.DrawTexture {image?.name} {OnScreen(position)}"); }
		public static void Label (Rect position, string text, GUIStyle style) =>
			Console.WriteLine($"GUI.Label \"{text}\" {OnScreen(position)} size {style.fontSize} {style.alignment} {color}");

		static (float x, float y, Rect clip) Top => groups.Count > 0 ? groups.Peek() : (0f, 0f, new Rect(0, 0, Screen.width, Screen.height));

		/// <summary>A rectangle of the current group, on the screen and clipped to the group.</summary>
		static Rect OnScreen (Rect r)
		{
			var (x, y, c) = Top;
			float left = Math.Max(c.x, x + r.x), top = Math.Max(c.y, y + r.y);
			return new Rect(left, top, Math.Max(0f, Math.Min(c.x + c.width, x + r.x + r.width) - left), Math.Max(0f, Math.Min(c.y + c.height, y + r.y + r.height) - top));
		}
	}

	public static class Gizmos
	{
		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));
		public static void DrawWireCube (Vector3 center, Vector3 size) { Console.WriteLine($"Gizmos.DrawWireCube {center} size {size} {color} under {matrix}"); }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine($"Debug.Log {message}"); }
	}
}
