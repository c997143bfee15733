// Stands in for the Unity engine's log, keys, scenes, stored values and device: the host holds the
// keys and builds each level's objects, since engine scenes are not written.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public enum KeyCode
	{
		UpArrow,
		DownArrow,
		LeftArrow,
		RightArrow
	}

	public static class Input
	{
		public static HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key)
		{
			return heldKeys.Contains(key);
		}
	}

	public static class Application
	{
		public static int loadedLevel;
		public static string openedURL;

		// Removes every object but those kept by DontDestroyOnLoad.
		public static void LoadLevel(int index)
		{
			loadedLevel = index;
			Time.timeSinceLevelLoad = 0;
			foreach (GameObject gameObj in Host.objects.ToArray())
			{
				Transform root = gameObj.transform;
				while (root.parent != null)
				{
					root = root.parent;
				}
				if (!root.gameObject.kept)
				{
					Object.Destroy(gameObj);
				}
			}
			Debug.Log("Loaded scene " + index);
		}

		public static void OpenURL(string url)
		{
			openedURL = url;
		}
	}

	// Kept in memory.
	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue)
		{
			return ints.ContainsKey(key) ? ints[key] : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}

		public static void DeleteAll()
		{
			ints.Clear();
		}
	}

	public static class SystemInfo
	{
		public static readonly string deviceUniqueIdentifier = Guid.NewGuid().ToString("N");
	}
}
