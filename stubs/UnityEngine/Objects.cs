// A plain stand-in for the game engine's objects, components and scene. Not the engine itself:
// see the README.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>Copies a GameObject with its components and children into the scene. Public
		/// fields are copied; the rest start as a new component's do, as the engine's copy does.</summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Copy((GameObject)original, null);
			copy.name += "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Console.WriteLine($"Instantiate {copy.name} at {position}");
			return copy;
		}

		static GameObject Copy (GameObject original, Transform parent)
		{
			var copy = new GameObject(original.name) { tag = original.tag, active = original.active };
			copy.transform.parent = parent;
			foreach (Component c in original.components)
			{
				Component k = c is Transform ? copy.transform : copy.Add((Component)Activator.CreateInstance(c.GetType()));
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					f.SetValue(k, f.GetValue(c));
			}
			foreach (Transform child in original.transform.children)
				Copy(child.gameObject, copy.transform);
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool active = true;
		internal readonly List<Component> components = new List<Component>();

		/// <summary>A new object with a Transform, in the scene.</summary>
		public GameObject (string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive (bool value) { active = value; }
		public T AddComponent<T> () where T : Component, new() => (T)Add(new T());
		internal Component Add (Component c) { c.gameObject = this; components.Add(c); return c; }
		public Component GetComponent (Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		public static GameObject[] FindGameObjectsWithTag (string tag) => Engine.scene.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		public static GameObject FindWithTag (string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

		public void SendMessage (string methodName) { SendMessage(methodName, null); }
		/// <summary>Calls the method of that name on each of this object's scripts, passing value where
		/// the method takes one.</summary>
		public void SendMessage (string methodName, object value)
		{
			foreach (MonoBehaviour s in components.OfType<MonoBehaviour>().ToList())
				Call(s, methodName, value);
		}

		internal static void Call (MonoBehaviour s, string methodName, object value = null)
		{
			MethodInfo m = s.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			m?.Invoke(s, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 1 ? new[] { value } : null, null);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Component GetComponent (Type type) => gameObject.GetComponent(type);
		/// <summary>This object's components of that type first, then its children's, depth first.</summary>
		public Component[] GetComponentsInChildren (Type type) =>
			gameObject.components.Where(type.IsInstanceOfType).Concat(transform.children.SelectMany(c => c.GetComponentsInChildren(type))).ToArray();
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 pos = position;
				Quaternion rot = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = pos;
				rotation = rot;
			}
		}

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.localToWorldMatrix.MultiplyPoint3x4(localPosition);
			set => localPosition = parent == null ? value : parent.worldToLocalMatrix.MultiplyPoint3x4(value);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Matrix4x4 localToWorldMatrix => parent == null ? Local : parent.localToWorldMatrix * Local;
		Matrix4x4 Local => Matrix4x4.TRS(localPosition, localRotation, localScale);
		public Matrix4x4 worldToLocalMatrix => localToWorldMatrix.inverse;

		/// <summary>The descendant at a path of child names such as "a/b/c", or null.</summary>
		public Transform Find (string path) =>
			path.Split('/').Aggregate(this, (t, n) => t?.children.FirstOrDefault(c => c.gameObject.name == n));
	}

	public class Camera : Behaviour
	{
		/// <summary>The Camera on the object tagged "MainCamera".</summary>
		public static Camera main => (Camera)GameObject.FindWithTag("MainCamera")?.GetComponent(typeof(Camera));
	}

	public class HideInInspector : Attribute { }
}
