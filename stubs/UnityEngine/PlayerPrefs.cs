// Stand-in for UnityEngine.PlayerPrefs: keys and values in a text file (playerprefs.txt) under Application.persistentDataPath, written on every Set; no registry, no encryption.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		internal static string file;	// null: read the file again

		// Loaded again whenever the data folder changes, and after StandIn.Reset.
		static Dictionary<string, string> Values {
			get {
				string f = Path.Combine(StandIn.DataPath, "playerprefs.txt");
				if (f == file) return values;
				file = f;
				values = new Dictionary<string, string>();
				if (File.Exists(f))
					foreach (string line in File.ReadAllLines(f)) {
						int tab = line.IndexOf('\t');
						if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
					}
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static int GetInt(string key)
		{
			string v;
			int i;
			return Values.TryGetValue(key, out v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : 0;
		}

		/// <summary>
		/// Values are stored without a type, so an int or float key reads back here as its digits,
		/// while Unity gives the default for a key of another type.
		/// </summary>
		public static string GetString(string key)
		{
			string v;
			return Values.TryGetValue(key, out v) ? v : "";
		}

		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }

		static void Set(string key, string value)
		{
			Values[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in values) lines.Add(Escape(kv.Key) + "\t" + Escape(kv.Value));
			File.WriteAllLines(file, lines);
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			System.Text.StringBuilder b = new System.Text.StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length) {
					c = s[++i];
					if (c == 't') c = '\t';
					else if (c == 'n') c = '\n';
					else if (c == 'r') c = '\r';
				}
				b.Append(c);
			}
			return b.ToString();
		}
	}
}
