// Stand-in for the Unity engine's own loop, which the host (example/) drives: a scene, its frames,
// coroutines on game time, clicks, and quitting. Not part of Unity's script API.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Engine
	{
		private class Routine
		{
			public IEnumerator steps;

			public double wake;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();

		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

		private static readonly List<Routine> routines = new List<Routine>();

		private static double time;

		public static bool HasQuit
		{
			get { return Application.quit; }
		}

		// Starts an empty scene, with the PlayerPrefs kept by the last run.
		public static void Load()
		{
			objects.Clear();
			behaviours.Clear();
			routines.Clear();
			time = 0;
			Application.quit = false;
			PlayerPrefs.Load();
		}

		// Takes an object and its children out of the scene, to be copied by Instantiate.
		public static void Prefab(GameObject root)
		{
			root.inScene = false;
		}

		// One frame: each Start due, then each Update, then the coroutines whose wait ends nearest to
		// this frame or before.
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			time += deltaTime;
			foreach (MonoBehaviour behaviour in behaviours.ToArray())
			{
				if (!behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
				{
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in behaviours.ToArray())
			{
				if (behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
				{
					Send(behaviour, "Update");
				}
			}
			foreach (Routine routine in routines.ToArray())
			{
				if (routine.wake <= time + deltaTime / 2)
				{
					Resume(routine);
				}
			}
		}

		// OnMouseDown on the object of that name if it is in the scene and active; false if none takes it.
		public static bool Click(string name)
		{
			GameObject target = GameObject.Find(name);
			List<MonoBehaviour> takers = behaviours.FindAll(b => target != null && b.gameObject == target && b.enabled && b.GetType().GetMethod("OnMouseDown") != null);
			foreach (MonoBehaviour behaviour in takers)
			{
				Send(behaviour, "OnMouseDown");
			}
			return takers.Count > 0;
		}

		// The game closes: the PlayerPrefs are written for the next run.
		public static void Close()
		{
			PlayerPrefs.Save();
		}

		internal static void StartCoroutine(IEnumerator steps)
		{
			Resume(new Routine { steps = steps });
		}

		private static void Send(MonoBehaviour behaviour, string message)
		{
			IEnumerator steps = behaviour.GetType().GetMethod(message, Type.EmptyTypes)?.Invoke(behaviour, null) as IEnumerator;
			if (steps != null)
			{
				StartCoroutine(steps);
			}
		}

		private static void Resume(Routine routine)
		{
			routines.Remove(routine);
			if (routine.steps.MoveNext())
			{
				WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
				routine.wake = time + (wait == null ? 0 : wait.seconds);
				routines.Add(routine);
			}
		}
	}
}
