// Stand-in for the Unity engine: the members that src/ calls, and what the start and tests read.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public bool isDestroyed, isKept;

		public static void Destroy (Object obj) { obj.isDestroyed = true; }

		public static void DontDestroyOnLoad (Object target) { target.isKept = true; }
	}

	public class Component : Object
	{
		public GameObject gameObject;
	}

	public class MonoBehaviour : Component {}

	public class GameObject : Object
	{
		public bool activeSelf = true;
		readonly List<Component> components = new List<Component> ();

		public void SetActive (bool value) { activeSelf = value; }

		/// <summary>
		/// Unity runs Awake on a new component at once; this stub runs nothing, so Awake and Start
		/// come by SendMessage.
		/// </summary>
		public T AddComponent<T> () where T : Component, new ()
		{
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component { return components.Find (c => c is T) as T; }

		/// <summary>
		/// A missing method is skipped silently; Unity's default logs an error.
		/// </summary>
		public void SendMessage (string methodName)
		{
			if (isDestroyed)
				return;
			foreach (var component in components)
				component.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (component, null);
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public class RectTransform : Component
	{
		public Vector2 offsetMin;
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1;
	}

	public static class Time
	{
		public static float timeScale = 1;
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> store = new Dictionary<string, int> ();

		public static void SetInt (string key, int value) { store[key] = value; }

		public static int GetInt (string key) { return store.GetValueOrDefault (key); }
	}

	public static class Application
	{
		public static int loadedLevel, levelAsked = -1;

		public static void LoadLevel (int index) { levelAsked = index; }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static string sceneAsked;

		public static void LoadScene (string sceneName) { sceneAsked = sceneName; }
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}
}

namespace UnityEngine.SocialPlatforms {}
