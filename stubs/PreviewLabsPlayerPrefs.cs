// Stands in for PreviewLabs' PlayerPrefs: values kept in memory as text, written by Flush to a file under Application.persistentDataPath and read back on first use.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> store;
		static readonly CultureInfo inv = CultureInfo.InvariantCulture;

		static string FilePath { get { return Path.Combine(UnityEngine.Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, string> Store
		{
			get
			{
				if (store == null)
					store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
				return store;
			}
		}

		static string Get(string key) { string v; Store.TryGetValue(key, out v); return v; }

		public static void SetInt(string key, int value) { Store[key] = value.ToString(inv); }
		public static void SetFloat(string key, float value) { Store[key] = value.ToString(inv); }
		public static void SetString(string key, string value) { Store[key] = value; }
		public static void SetBool(string key, bool value) { Store[key] = value.ToString(); }

		public static int GetInt(string key, int defaultValue = 0) { string v = Get(key); return v == null ? defaultValue : int.Parse(v, inv); }
		public static float GetFloat(string key, float defaultValue = 0f) { string v = Get(key); return v == null ? defaultValue : float.Parse(v, inv); }
		public static string GetString(string key, string defaultValue = "") { return Get(key) ?? defaultValue; }
		public static bool GetBool(string key, bool defaultValue = false) { string v = Get(key); return v == null ? defaultValue : bool.Parse(v); }

		public static void Flush() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Store)); }

		// Stands for a process restart: the memory copy goes, the next call reads the file again
		public static void Reload() { store = null; }
	}
}
