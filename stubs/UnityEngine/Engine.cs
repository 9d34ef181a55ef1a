// Stand-in for the Unity host: what the engine does for the scripts (scenes, frames, messages,
// coroutines). Unity can't be had here; a scene is built in C# by the Engine.Scenes builder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double resumeAt;
		}

		// The host's scenes by name: a builder creates the scene's objects, components and fields.
		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		internal static string pendingLevel;

		static List<Routine> _routines = new List<Routine>();
		static Dictionary<string, MethodInfo> _messages = new Dictionary<string, MethodInfo>();
		static double _clock;

		public static void Frame(float seconds)
		{
			if (pendingLevel != null)
			{
				Load();
			}
			AwakeAll();
			foreach (MonoBehaviour b in Behaviours())
			{
				if (!b.started && b && b.gameObject.active)
				{
					b.started = true;
					Send(b, "Start");
				}
			}
			Time.deltaTime = seconds;
			Time.realtimeSinceStartup += seconds;
			_clock += seconds;
			foreach (MonoBehaviour b in Behaviours())
			{
				if (b.started && b && b.gameObject.active)
				{
					Send(b, "Update");
				}
			}
			foreach (Routine r in _routines.ToArray())
			{
				if (!r.owner)
				{
					_routines.Remove(r);
				}
				else if (r.resumeAt <= _clock + 1e-6)
				{
					_routines.Remove(r);
					Step(r);
				}
			}
		}

		// Forgets the scenes, all objects (destroyed, and with them their UI listeners), PlayerPrefs,
		// time and the pending load.
		public static void Reset()
		{
			Scenes.Clear();
			foreach (GameObject o in objects.ToArray())
			{
				Object.Destroy(o);
			}
			objects.Clear();
			components.Clear();
			_routines.Clear();
			pendingLevel = null;
			_clock = 0;
			Time.deltaTime = 0;
			Time.realtimeSinceStartup = 0;
			Application.loadedLevelName = "";
			AudioListener.volume = 1.0f;
			PlayerPrefs.DeleteAll();
		}

		static void Load()
		{
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject o in objects.ToArray())
			{
				if (!o.KeptOnLoad())
				{
					Object.Destroy(o);
				}
			}
			Application.loadedLevelName = level;
			Action build;
			if (Scenes.TryGetValue(level, out build))
			{
				build();
			}
			AwakeAll();
			foreach (MonoBehaviour b in Behaviours())
			{
				if (b)
				{
					Send(b, "OnLevelWasLoaded");
				}
			}
		}

		static void AwakeAll()
		{
			for (int i = 0; i < components.Count; i++)
			{
				MonoBehaviour b = components[i] as MonoBehaviour;
				// Awake is sent here whether or not the GameObject is active, unlike Unity, which
				// calls Awake only once the object is active.
				if (b && !b.awake)
				{
					b.awake = true;
					Send(b, "Awake");
				}
			}
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (Component c in components)
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b)
				{
					list.Add(b);
				}
			}
			return list;
		}

		// Unity finds a message by name on the class or its bases, whatever its access.
		static void Send(MonoBehaviour b, string message)
		{
			string key = b.GetType().FullName + "." + message;
			MethodInfo method;
			if (!_messages.TryGetValue(key, out method))
			{
				for (Type t = b.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					// Only methods with no parameters are found, so an OnLevelWasLoaded(int level)
					// written as Unity declares it is never called here.
					method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic
						| BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				_messages[key] = method;
			}
			if (method != null)
			{
				try
				{
					method.Invoke(b, null);
				}
				catch (TargetInvocationException e)
				{
					System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
			}
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Step(new Routine { owner = owner, body = body });
		}

		static void Step(Routine r)
		{
			if (!r.body.MoveNext())
			{
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.resumeAt = _clock + (wait != null ? wait.seconds : 0.0);
			_routines.Add(r);
		}
	}
}
