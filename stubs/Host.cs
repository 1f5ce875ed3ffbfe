// The host program that stands in for the Unity player: it runs frames, loads scenes and keeps the log of what the SDK stand-ins did.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal class Invoke { public MonoBehaviour owner; public string method; public float due, rate; }
		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public float due; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Invoke> invokes = new List<Invoke>();
		internal static List<Routine> routines = new List<Routine>();
		internal static string pendingLevel;
		public static List<string> log = new List<string>();

		public static void Log(string line)
		{
			log.Add(line);
			Console.WriteLine(line);
		}

		// A fresh start of the player: no scene, no saved state, every plug-in signed out.
		public static void Reset()
		{
			objects.Clear();
			invokes.Clear();
			routines.Clear();
			log.Clear();
			pendingLevel = null;
			Time.timeScale = 1;
			Time.time = Time.timeSinceLevelLoad = 0;
			AudioListener.pause = false;
			Input.touches = new Touch[0];
			PlayerPrefs.DeleteAll();
			Social.activated = Social.signedIn = false;
			Advertisements.Advertisement.initialized = false;
			Prime31.AdMobAndroid.ready = false;
		}

		public static void Step(float deltaTime = 1f / 60)
		{
			if (pendingLevel != null)
			{
				foreach (GameObject o in objects.ToList())
					Object.Destroy(o);
				Application.loadedLevelName = pendingLevel;
				Application.loadedLevel = Array.IndexOf(Application.levels, pendingLevel);
				pendingLevel = null;
				Time.timeSinceLevelLoad = 0;
				Application.buildScene(Application.loadedLevelName);
			}
			Time.deltaTime = deltaTime * Time.timeScale;
			List<MonoBehaviour> live = objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in live.Where(b => !b.awoken))
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			foreach (MonoBehaviour b in live.Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			if (Time.timeScale > 0)
				Each(live, "FixedUpdate");
			Each(live, "Update");
			foreach (Invoke i in invokes.ToList())
				if (Alive(i.owner) && Time.time >= i.due)
				{
					i.due += i.rate;
					Call(i.owner, i.method);
				}
			foreach (Routine r in routines.ToList())
				if (Time.time >= r.due)
					Resume(r);
			Each(live, "LateUpdate");
			Time.time += deltaTime * Time.timeScale;
			Time.timeSinceLevelLoad += deltaTime * Time.timeScale;
		}

		static bool Alive(MonoBehaviour b) { return !b.destroyed && b.gameObject.activeSelf && objects.Contains(b.gameObject); }

		static void Each(List<MonoBehaviour> live, string method)
		{
			foreach (MonoBehaviour b in live)
				if (Alive(b))
					Call(b, method);
		}

		// Finds the method by name, private or virtual alike; one that returns IEnumerator runs as a coroutine.
		internal static void Call(MonoBehaviour b, string method, params object[] args)
		{
			MethodInfo m = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
			if (m == null)
				return;
			if (m.Invoke(b, args) is IEnumerator routine)
				Run(b, routine);
		}

		// As in the engine, a coroutine runs at once up to its first yield.
		internal static void Run(MonoBehaviour owner, IEnumerator body)
		{
			Resume(new Routine { owner = owner, body = body });
		}

		static void Resume(Routine r)
		{
			routines.Remove(r);
			if (!Alive(r.owner) || !r.body.MoveNext())
				return;
			r.due = Time.time + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
			routines.Add(r);
		}
	}
}
