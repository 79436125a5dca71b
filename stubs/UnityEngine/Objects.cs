// Stands in for the Unity engine, which can't be had here: its objects, components and player loop,
// with only the members that the game's scripts and the example call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Copies a prefab GameObject with its components and their field values; the copy is in the
		/// scene and runs.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component component in source.components)
			{
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				Renderer renderer = clone as Renderer;
				if (renderer != null)
				{
					renderer.ownMaterial = null;
				}
				copy.components.Add(clone);
			}
			return copy;
		}

		/// <summary>
		/// The object gets no more calls; it leaves the scene at the end of the step.
		/// </summary>
		public static void Destroy(Object obj)
		{
			((GameObject)obj).destroyed = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.scene.Where(g => !g.destroyed).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();

		internal bool destroyed;

		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			this.transform = new Transform();
			this.transform.gameObject = this;
			Engine.scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			this.components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return this.components.OfType<T>().FirstOrDefault();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return this.gameObject.transform; }
		}
	}

	public class Transform : Component
	{
		public Vector3 position;

		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Quaternion rotation;

		public Vector3 eulerAngles;
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(Tuple.Create(this, methodName, Time.time + time));
		}

		public bool IsInvoking(string methodName)
		{
			return Engine.invokes.Any(i => i.Item1 == this && i.Item2 == methodName);
		}
	}

	/// <summary>
	/// The host's side of the stand-in: the scene, the player loop and the touch screen.
	/// </summary>
	public static class Engine
	{
		public const float step = 0.02f;

		internal static readonly List<GameObject> scene = new List<GameObject>();

		internal static readonly List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();

		private static int steps;

		private static Vector3? queuedTouch;

		/// <summary>
		/// A GameObject that is kept out of the scene, to be copied by Instantiate.
		/// </summary>
		public static GameObject Prefab(string name)
		{
			GameObject prefab = new GameObject(name);
			scene.Remove(prefab);
			return prefab;
		}

		/// <summary>
		/// A touch at a screen point, measured from the bottom left, that begins in the next step.
		/// </summary>
		public static void Touch(float x, float y)
		{
			queuedTouch = new Vector3(x, y, 0f);
		}

		/// <summary>
		/// Empties the scene and starts the clock again.
		/// </summary>
		public static void Reset()
		{
			scene.Clear();
			invokes.Clear();
			steps = 0;
			Time.time = 0f;
			queuedTouch = null;
		}

		public static void Step()
		{
			Time.deltaTime = step;
			Time.time = ++steps * step;
			Input.touchCount = queuedTouch.HasValue ? 1 : 0;
			Input.mousePosition = queuedTouch ?? Input.mousePosition;
			queuedTouch = null;
			foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started))
			{
				behaviour.started = true;
				Call(behaviour, "Start");
			}
			Call(Behaviours(), "FixedUpdate");
			Call(Behaviours(), "Update");
			foreach (Tuple<MonoBehaviour, string, float> invoke in invokes.Where(i => i.Item3 <= Time.time).ToList())
			{
				invokes.Remove(invoke);
				Call(invoke.Item1, invoke.Item2);
			}
			GUI.drawn.Clear();
			Call(Behaviours(), "OnGUI");
			scene.RemoveAll(g => g.destroyed);
			invokes.RemoveAll(i => i.Item1.gameObject.destroyed);
			Input.touchCount = 0;
		}

		private static List<MonoBehaviour> Behaviours()
		{
			return scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		private static void Call(IEnumerable<MonoBehaviour> behaviours, string methodName)
		{
			foreach (MonoBehaviour behaviour in behaviours.Where(b => b.started))
			{
				Call(behaviour, methodName);
			}
		}

		private static void Call(MonoBehaviour behaviour, string methodName)
		{
			MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null && !behaviour.gameObject.destroyed)
			{
				method.Invoke(behaviour, null);
			}
		}
	}
}
