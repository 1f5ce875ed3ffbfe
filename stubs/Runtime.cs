// Stand-in for the Unity engine's runtime services: Input, Time, Screen, AudioListener, Application, PlayerPrefs (in memory), Resources (from Resources/ beside the program), WaitForSeconds and Social.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
		public int fingerId;
	}

	public static class Input
	{
		public static Touch[] touches = new Touch[0];
	}

	public static class Time
	{
		public static float timeScale = 1, deltaTime, time, timeSinceLevelLoad;
	}

	public static class Screen
	{
		public static int sleepTimeout, width = 800, height = 480;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public static class Application
	{
		// Set by the host: the build list of scene names, and what builds a scene's objects by name.
		public static string[] levels = new string[0];
		public static Action<string> buildScene;
		public static int loadedLevel;
		public static string loadedLevelName;

		// The scene loads at the start of the next frame.
		public static void LoadLevel(string name) { Host.pendingLevel = name; }
		public static void LoadLevel(int index) { LoadLevel(levels[index]); }
		public static void LoadLevelAsync(string name) { LoadLevel(name); }
		public static void OpenURL(string url) { Host.Log("open " + url); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) { return ints.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { ints.Clear(); }
	}

	public static class Resources
	{
		// A .png loads as a Sprite, any other file as a TextAsset; null when missing.
		public static Object Load(string path, Type type = null)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file == null)
				return null;
			if (file.EndsWith(".png"))
				return new Sprite { name = Path.GetFileNameWithoutExtension(file) };
			return new TextAsset { name = Path.GetFileNameWithoutExtension(file), text = File.ReadAllText(file) };
		}
	}

	// Waits in scaled time, as in the engine.
	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// Sign-in succeeds only once the Play Games plug-in is activated; reports succeed only when signed in, and go to the host's log.
	public static class Social
	{
		internal static bool activated, signedIn;

		public class LocalUser
		{
			public void Authenticate(Action<bool> callback)
			{
				signedIn = activated;
				callback(signedIn);
			}
		}

		public static LocalUser localUser = new LocalUser();

		public static void ShowLeaderboardUI() { Host.Log("leaderboard shown"); }
		public static void ShowAchievementsUI() { Host.Log("achievements shown"); }

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (signedIn)
				Host.Log("score " + score + " on " + board);
			callback(signedIn);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (signedIn)
				Host.Log("achievement " + achievementID + " " + progress);
			callback(signedIn);
		}
	}
}
