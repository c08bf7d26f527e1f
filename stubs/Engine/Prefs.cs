// Stand-in for UnityEngine's PlayerPrefs (in memory), Resources, TextAsset, Debug and Random.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public static class PlayerPrefs {
		internal static readonly Dictionary<string, object> d = new Dictionary<string, object>();
		static T Get<T>(string key, T def) => d.TryGetValue(key, out var v) && v is T t ? t : def;
		public static int GetInt(string key) => Get(key, 0);
		public static int GetInt(string key, int defaultValue) => Get(key, defaultValue);
		public static void SetInt(string key, int value) => d[key] = value;
		public static float GetFloat(string key, float defaultValue) => Get(key, defaultValue);
		public static void SetFloat(string key, float value) => d[key] = value;
		public static string GetString(string key) => Get(key, "");
		public static void SetString(string key, string value) => d[key] = value;
		public static void DeleteKey(string key) => d.Remove(key);
	}

	public class TextAsset : Object {
		internal string text;
		internal TextAsset(string name, string text) { n = name; this.text = text; }
		public override string ToString() => text;
	}

	public static class Resources {
		public static Object Load(string path) {
			// Only a .txt file beside the program becomes a TextAsset, and anything else gives
			// null; Unity loads assets of any type from the build's Resources folders.
			var f = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(f) ? new TextAsset(Path.GetFileName(path), File.ReadAllText(f)) : null;
		}
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message ?? "Null");
		public static void LogWarning(object message) => Log(message);
		public static void LogError(object message) => Log(message);
	}

	public static class Random {
		static System.Random r = new System.Random();
		public static void InitState(int seed) => r = new System.Random(seed);
		public static float value => r.Next(0x1000001) / (float)0x1000000;
		public static float Range(float min, float max) => min + (max - min) * value;
		public static int Range(int min, int max) => max > min ? r.Next(min, max) : min;
	}
}
