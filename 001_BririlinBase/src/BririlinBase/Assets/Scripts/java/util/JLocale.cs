using UnityEngine;

namespace java.util
{
	/// <summary>
	/// java.util.Locale の移植 (端末の言語は Application.systemLanguage)
	/// </summary>
	public class JLocale
	{
		public static readonly JLocale JAPAN = new JLocale("ja", "JP");
		public static readonly JLocale JAPANESE = new JLocale("ja", "");

		private readonly string language_;
		private readonly string country_;

		public JLocale(string language, string country)
		{
			language_ = language;
			country_ = country;
		}

		public static JLocale GetDefault()
		{
			switch (Application.systemLanguage) {
			case SystemLanguage.Japanese: return new JLocale("ja", "JP");
			case SystemLanguage.English: return new JLocale("en", "US");
			}
			return new JLocale("", "");
		}

		public override bool Equals(object obj)
		{
			JLocale l = obj as JLocale;
			return l != null && l.language_ == language_ && l.country_ == country_;
		}

		public override int GetHashCode()
		{
			return language_.GetHashCode() ^ country_.GetHashCode();
		}
	}
}
