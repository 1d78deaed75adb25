// Replacement for the third-party PreviewLabs.PlayerPrefs script (a file-backed preferences
// store), written from its callers: values live in memory, Flush() writes them all to one file in
// Application.persistentDataPath, and the first use reads that file (again when the folder changes).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, string> values;
		static string loadedFrom;

		static Dictionary<string, string> Values
		{
			get
			{
				string path = Path.Combine(Application.persistentDataPath, FileName);
				if (values == null || loadedFrom != path)
				{
					values = new Dictionary<string, string>();
					loadedFrom = path;
					if (File.Exists(path))
						foreach (string line in File.ReadAllLines(path))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
						}
				}
				return values;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }

		static string Unescape(string s)
		{
			var result = new System.Text.StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char c = s[++i];
					result.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c);
				}
				else result.Append(s[i]);
			}
			return result.ToString();
		}

		/// <summary>Writes every value to the store's file.</summary>
		public static void Flush()
		{
			var lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in Values) lines.Add(Escape(pair.Key) + "\t" + Escape(pair.Value));
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(loadedFrom, lines);
		}

		static string Get(string key) { return Values.TryGetValue(key, out string value) ? value : null; }

		public static void SetString(string key, string value) { Values[key] = value; }
		public static string GetString(string key) { return GetString(key, string.Empty); }
		public static string GetString(string key, string defaultValue) { return Get(key) ?? defaultValue; }

		public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue)
		{
			string value = Get(key);
			return value == null ? defaultValue : int.Parse(value, CultureInfo.InvariantCulture);
		}

		public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", CultureInfo.InvariantCulture); }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }

		public static float GetFloat(string key, float defaultValue)
		{
			string value = Get(key);
			return value == null ? defaultValue : float.Parse(value, CultureInfo.InvariantCulture);
		}

		public static void SetBool(string key, bool value) { Values[key] = value ? "True" : "False"; }
		public static bool GetBool(string key) { return GetBool(key, false); }

		public static bool GetBool(string key, bool defaultValue)
		{
			string value = Get(key);
			return value == null ? defaultValue : value == "True";
		}
	}
}
