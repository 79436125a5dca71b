// Stands in for the Unity engine, which can't be had here: time, screen, input, camera, 2D physics,
// GUI, rendering, sound, console and saved settings, as far as the game's scripts call them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }

		public static float time { get; internal set; }
	}

	/// <summary>
	/// A phone held upright.
	/// </summary>
	public static class Screen
	{
		public static int width = 480;

		public static int height = 800;
	}

	public enum TouchPhase
	{
		Began
	}

	public struct Touch
	{
		public TouchPhase phase;
	}

	/// <summary>
	/// Holds the touch that the host queued, for the one step that it begins in.
	/// </summary>
	public static class Input
	{
		public static int touchCount { get; internal set; }

		public static Vector3 mousePosition { get; internal set; }

		public static Touch GetTouch(int index)
		{
			return new Touch { phase = TouchPhase.Began };
		}
	}

	/// <summary>
	/// Orthographic, size 5, at the origin.
	/// </summary>
	public class Camera
	{
		public static readonly Camera main = new Camera();

		public float orthographicSize = 5f;

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return new Vector3((position.x / Screen.width * 2f - 1f) * this.orthographicSize * Screen.width / Screen.height, (position.y / Screen.height * 2f - 1f) * this.orthographicSize, position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return new Vector3((position.x * Screen.height / Screen.width / this.orthographicSize + 1f) / 2f * Screen.width, (position.y / this.orthographicSize + 1f) / 2f * Screen.height, position.z);
		}
	}

	public class Collider2D : Component
	{
	}

	/// <summary>
	/// A box of size 1, scaled by its transform's localScale.
	/// </summary>
	public class BoxCollider2D : Collider2D
	{
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;

		public static implicit operator bool(RaycastHit2D hit)
		{
			return hit.collider != null;
		}
	}

	public static class Physics2D
	{
		/// <summary>
		/// Only the zero direction is cast: the hit is the live box that holds the point.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			foreach (GameObject gameObject in Engine.scene.Where(g => !g.destroyed))
			{
				Vector3 position = gameObject.transform.position;
				Vector3 scale = gameObject.transform.localScale;
				BoxCollider2D box = gameObject.GetComponent<BoxCollider2D>();
				if (box != null && Math.Abs(origin.x - position.x) <= scale.x / 2f && Math.Abs(origin.y - position.y) <= scale.y / 2f)
				{
					return new RaycastHit2D { collider = box };
				}
			}
			return new RaycastHit2D();
		}
	}

	public class GUIStyle
	{
		public int fontSize;
	}

	public class Texture2D : Object
	{
		public Texture2D(int width, int height)
		{
		}
	}

	/// <summary>
	/// Keeps what was drawn in the step for the host to show; a button is pressed by a touch in it.
	/// </summary>
	public static class GUI
	{
		public static readonly List<string> drawn = new List<string>();

		public static void Label(Rect position, string text, GUIStyle style)
		{
			drawn.Add("Label: " + text);
		}

		public static void Box(Rect position, string text)
		{
			drawn.Add("Box: " + text);
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			drawn.Add("Button: " + text);
			return Input.touchCount > 0 && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}
	}

	public class Material
	{
		private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public void SetColor(string name, Color color)
		{
			this.colors[name] = color;
		}

		public Color GetColor(string name)
		{
			Color color;
			this.colors.TryGetValue(name, out color);
			return color;
		}
	}

	public class Renderer : Component
	{
		internal Material ownMaterial;

		/// <summary>
		/// This renderer's own material.
		/// </summary>
		public Material material
		{
			get { return this.ownMaterial ?? (this.ownMaterial = new Material()); }
		}
	}

	public class TextMesh : Component
	{
		public string text;

		public Color color;
	}

	public class ParticleSystem : Component
	{
		public uint randomSeed;
	}

	public class AudioClip : Object
	{
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name };
		}
	}

	/// <summary>
	/// The speakers: a played clip is printed.
	/// </summary>
	public class AudioSource
	{
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			Debug.Log("sound: " + clip.name + " at volume " + volume);
		}
	}

	/// <summary>
	/// The console, with the game's time.
	/// </summary>
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine("[" + Time.time.ToString("0.00") + "] " + message);
		}
	}

	/// <summary>
	/// Keeps its ints in a text file: PlayerPrefs.txt in the working folder, or the file that the
	/// PLAYERPREFS environment variable names.
	/// </summary>
	public static class PlayerPrefs
	{
		public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt";

		public static int GetInt(string key)
		{
			string line = Lines().FirstOrDefault(l => l.StartsWith(key + "="));
			return line == null ? 0 : int.Parse(line.Substring(key.Length + 1));
		}

		public static void SetInt(string key, int value)
		{
			File.WriteAllLines(path, Lines().Where(l => !l.StartsWith(key + "=")).Concat(new[] { key + "=" + value }));
		}

		private static string[] Lines()
		{
			return File.Exists(path) ? File.ReadAllLines(path) : new string[0];
		}
	}
}
