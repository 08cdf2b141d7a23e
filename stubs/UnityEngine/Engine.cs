// Stand-in for the engine's services and plain holders: camera projection, screen, time, input,
// GUI, resources, sound and assets. The host sets what a device would. Not the engine.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Camera : Component
	{
		public float fieldOfView = 60f;

		// A pinhole projection looking down the camera's +z; x and y are 0..1 across the screen.
		public Vector3 WorldToViewportPoint(Vector3 point)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (point - transform.position);
			float h = (float)Math.Tan(fieldOfView * Math.PI / 360.0) * p.z;
			float aspect = (float)Screen.width / Screen.height;
			return new Vector3(0.5f + p.x / (h * aspect) * 0.5f, 0.5f + p.y / h * 0.5f, p.z);
		}
	}

	public static class Screen
	{
		public static int width = 1920;
		public static int height = 1080;
		public static float dpi = 160f;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
	}

	public static class Application
	{
		public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "shooting-game");

		// There is no browser here: the address is printed.
		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
	}

	/// <summary>
	/// The host sets the pointer's position and whether it is held before each frame.
	/// </summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool held;
		static bool was, now;

		internal static void Step()
		{
			was = now;
			now = held;
		}

		public static bool GetMouseButtonDown(int button) => now && !was;
		public static bool GetMouseButton(int button) => now;
		public static bool GetMouseButtonUp(int button) => !now && was;
	}

	public static class Resources
	{
		// A TextAsset is read from Resources/<path>.txt beside the program; sounds have no data here.
		public static T Load<T>(string path) where T : Object
		{
			if (typeof(T) == typeof(AudioClip))
			{
				return new AudioClip { name = path } as T;
			}
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } as T : null;
		}
	}

	public class GUIStyle
	{
		public int fontSize;
	}

	public class GUISkin
	{
		public GUIStyle label = new GUIStyle();
	}

	/// <summary>
	/// Keeps what the last frame drew; a button is clicked when the pointer is released inside it.
	/// </summary>
	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		public static List<(Rect rect, string text)> drawn = new List<(Rect, string)>();

		public static void Label(Rect rect, string text) => drawn.Add((rect, text));

		public static bool Button(Rect rect, string text)
		{
			drawn.Add((rect, text));
			return Input.GetMouseButtonUp(0) && rect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}
	}

	public class Canvas : Component { }
	public class Animator : Component { }
	public class Material : Object { }
	public class Sprite : Object { }
	public class Texture2D : Object { }
	public class AudioClip : Object { }
	public class LightmapData { }

	public class Renderer : Component
	{
		public Material sharedMaterial;
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;

		public void Play() => Console.WriteLine("Sound " + clip.name);
	}

	public class PropertyAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
}
