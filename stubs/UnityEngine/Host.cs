// Stands in for the Unity engine's player loop: the host runs frames of a fixed step in simulated
// time, as fast as it can, and each frame runs Start, FixedUpdate, Update and the coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		public static float step = 0.02f;
		internal static List<GameObject> objects = new List<GameObject>();
		static List<Coroutine> routines = new List<Coroutine>();
		static int frame;

		// One frame: Start for new scripts, then, while time runs, FixedUpdate and the coroutines
		// waiting for it, then Update, the coroutines waiting a frame or for seconds, and last those
		// waiting for the end of the frame.
		public static void Frame()
		{
			frame++;
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject gameObj in objects.ToArray())
			{
				behaviours.AddRange(gameObj.Own<MonoBehaviour>());
			}
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (!behaviour.started && behaviour.isActiveAndEnabled)
				{
					behaviour.started = true;
					behaviour.Message("Start", null);
				}
			}
			if (Time.timeScale > 0)
			{
				Call(behaviours, "FixedUpdate");
				Resume(typeof(WaitForFixedUpdate));
			}
			Call(behaviours, "Update");
			Resume(null);
			Resume(typeof(WaitForEndOfFrame));
		}

		// Runs frames for seconds of unscaled time, or until done answers true after one.
		public static void Run(float seconds, Func<bool> done = null)
		{
			for (int i = 0; i < Math.Round(seconds / step); i++)
			{
				Frame();
				if (done != null && done())
				{
					return;
				}
			}
		}

		// Clears the scene, the clock, the stored values and the held keys.
		public static void Reset()
		{
			foreach (GameObject gameObj in objects.ToArray())
			{
				Object.Destroy(gameObj);
			}
			Time.time = 0;
			Time.timeSinceLevelLoad = 0;
			Time.timeScale = 1;
			PlayerPrefs.DeleteAll();
			Input.heldKeys.Clear();
			Application.loadedLevel = 0;
			Application.openedURL = null;
			AudioListener.pause = false;
		}

		static void Call(List<MonoBehaviour> behaviours, string methodName)
		{
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (behaviour.started && behaviour.isActiveAndEnabled)
				{
					behaviour.Message(methodName, null);
				}
			}
		}

		internal static Coroutine Start(Coroutine routine)
		{
			routines.Add(routine);
			Advance(routine);
			return routine;
		}

		internal static void Stop(Predicate<Coroutine> match)
		{
			foreach (Coroutine routine in routines.FindAll(match))
			{
				routine.stopped = true;
				routines.Remove(routine);
			}
		}

		// A stopped coroutine runs on to its next yield, then ends.
		static void Advance(Coroutine routine)
		{
			if (!routine.routine.MoveNext() || routine.stopped)
			{
				routine.stopped = true;
				routines.Remove(routine);
				return;
			}
			routine.wait = routine.routine.Current;
			routine.frame = frame;
			WaitForSeconds seconds = routine.wait as WaitForSeconds;
			routine.until = seconds == null ? 0 : Time.time + seconds.seconds;
		}

		// With a type, resumes the coroutines that wait for it; without, those that wait a frame or
		// for seconds of scaled time, from an earlier frame.
		static void Resume(Type waitType)
		{
			foreach (Coroutine routine in routines.ToArray())
			{
				Type type = routine.wait == null ? null : routine.wait.GetType();
				bool ready = waitType != null ? type == waitType : type != typeof(WaitForFixedUpdate) && type != typeof(WaitForEndOfFrame) && routine.frame < frame && Time.time >= routine.until;
				if (ready && !routine.stopped)
				{
					Advance(routine);
				}
			}
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal object wait;
		internal int frame;
		internal float until;
		internal bool stopped;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			this.owner = owner;
			this.routine = routine;
			this.name = name;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForFixedUpdate
	{
	}

	public class WaitForEndOfFrame
	{
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1;
		public static float timeSinceLevelLoad;
	}
}
