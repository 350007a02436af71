// Stand-in for UnityEngine.PlayerPrefs: the app's preferences, kept in the file PlayerPrefs.txt of the data folder
// (Application.persistentDataPath), one "key<TAB>value" line each, with \\, \t and \n escaped.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private const string FILE = "PlayerPrefs.txt";
		private static readonly object lock_ = new object();
		private static Dictionary<string, string> prefs_;
		private static string loadedPath_;

		// the preferences of the current data folder (read again when the folder changes)
		private static Dictionary<string, string> Prefs()
		{
			string path = Application.persistentDataPath;
			if (prefs_ == null || loadedPath_ != path) {
				prefs_ = new Dictionary<string, string>();
				loadedPath_ = path;
				string file = Path.Combine(path, FILE);
				if (File.Exists(file)) {
					foreach (string line in File.ReadAllLines(file, Encoding.UTF8)) {
						int tab = line.IndexOf('\t');
						if (tab > 0) {
							prefs_[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
						}
					}
				}
			}
			return prefs_;
		}

		public static string GetString(string key, string defaultValue)
		{
			lock (lock_) {
				string v;
				return Prefs().TryGetValue(key, out v) ? v : defaultValue;
			}
		}

		public static void SetString(string key, string value)
		{
			lock (lock_) {
				Prefs()[key] = value ?? "";
			}
		}

		/// <summary>Writes the preferences to the data folder.</summary>
		public static void Save()
		{
			lock (lock_) {
				StringBuilder sb = new StringBuilder();
				foreach (KeyValuePair<string, string> kv in Prefs()) {
					sb.Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value)).Append('\n');
				}
				Directory.CreateDirectory(loadedPath_);
				File.WriteAllText(Path.Combine(loadedPath_, FILE), sb.ToString(), Encoding.UTF8);
			}
		}

		private static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		private static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length) {
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				} else {
					sb.Append(c);
				}
			}
			return sb.ToString();
		}
	}
}
