// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement), which
// no registry serves. It holds the members the menu calls, plus the few a host needs to lay out a
// scene (creating objects, adding components, parenting) and to move the clock.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		static readonly List<(float due, MonoBehaviour target, string method)> invoked = new List<(float, MonoBehaviour, string)>();

		public void Invoke(string methodName, float time)
		{
			invoked.Add((Time.time + time, this, methodName));
		}

		/// <summary>Runs, in order, what Invoke scheduled up to the clock's time.</summary>
		internal static void RunDue()
		{
			foreach (var call in invoked.Where(c => c.due <= Time.time).OrderBy(c => c.due).ToList())
			{
				invoked.Remove(call);
				call.target.GetType().GetMethod(call.method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).Invoke(call.target, null);
			}
		}
	}

	public class Animator : Behaviour
	{
	}

	public class AudioSource : Behaviour
	{
	}

	public class Sprite : Object
	{
	}

	public class Transform : Component
	{
		readonly List<Transform> children = new List<Transform>();

		public Transform GetChild(int index) => children[index];

		/// <summary>
		/// This only appends to the new parent's child list; unlike Unity, it neither removes the
		/// child from a former parent nor records a parent on the child.
		/// </summary>
		public void SetParent(Transform parent) => parent.children.Add(this);
	}

	public class GameObject : Object
	{
		readonly List<Component> components = new List<Component>();

		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this, name = name };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1)
		{
			this.r = r; this.g = g; this.b = b; this.a = a;
		}

		public static Color white => new Color(1, 1, 1);
		public static Color black => new Color(0, 0, 0);
	}

	/// <summary>Kept in PlayerPrefs.txt in the working folder, so the next launch reads them back.</summary>
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, int> prefs;

		static Dictionary<string, int> Prefs => prefs ??= File.Exists(FileName)
			? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key) => Prefs.TryGetValue(key, out int value) ? value : 0;

		public static void SetInt(string key, int value)
		{
			Prefs[key] = value;
			File.WriteAllLines(FileName, prefs.Select(p => p.Key + "=" + p.Value));
		}

		public static void DeleteAll()
		{
			prefs = new Dictionary<string, int>();
			File.Delete(FileName);
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float timeScale = 1;

		/// <summary>Stand-in only: the host moves the clock on, and what Invoke scheduled runs when due.</summary>
		public static void Advance(float seconds)
		{
			time += seconds;
			MonoBehaviour.RunDue();
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public static class Application
	{
		public static int loadedLevel { get; private set; }

		/// <summary>
		/// This only records and prints the index; unlike Unity, no scene is loaded.
		/// </summary>
		public static void LoadLevel(int index)
		{
			loadedLevel = index;
			Console.WriteLine("[scene] load level " + index);
		}

		public static void OpenURL(string url) => Console.WriteLine("[url] open " + url);

		public static void Quit() => Console.WriteLine("[app] quit");
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
		public float fillAmount = 1;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		/// <summary>
		/// Here this is the first Image on the same object; in Unity it is the button's target
		/// graphic cast to Image.
		/// </summary>
		public Image image => GetComponent<Image>();
	}
}

namespace UnityEngine.SceneManagement
{
}
