// The host's part, as Unity does it for the start object: loads the game's scripts, creates the start object on a
// device's data folder, calls its messages (Awake, Start, then Update every frame), feeds the input stand-in (touches,
// keys, the device's typed text) and reads the screen from the renderer stand-in. The example's commands and the
// tests' Device both drive the program through this class.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using bririlin.unity.system;

namespace Example
{
	public class Host
	{
		/// <summary>The game's scripts (Unity compiles them with the framework into one assembly).</summary>
		public const string GAME_ASSEMBLY = "LinemapHito";

		/// <summary>Key names for the commands, as on the device.</summary>
		public static readonly Dictionary<string, KeyCode> KEYS = new Dictionary<string, KeyCode> {
			{ "left", KeyCode.LeftArrow }, { "right", KeyCode.RightArrow }, { "up", KeyCode.UpArrow },
			{ "down", KeyCode.DownArrow }, { "ok", KeyCode.Return }, { "soft1", KeyCode.F1 }, { "soft2", KeyCode.F2 },
			{ "pound", KeyCode.Hash }, { "sub", KeyCode.Menu },
		};

		public struct ScreenText
		{
			public int X;
			public int Y;
			public string Text;
		}

		/// <summary>A new process has not yet read the device's language (Language keeps it once read).</summary>
		private class LanguageOfNewProcess : bririlin.unity.util.Language
		{
			public static void Forget()
			{
				language_ = -1;
			}
		}

		private readonly BririlinBase start_;
		private readonly Stopwatch clock_ = new Stopwatch();
		private int dialogsShown_;
		private int urlsOpened_;

		/// <summary>Real time of one frame in milliseconds (the game's threads and sounds run in real time).</summary>
		public int FrameMillis { get; set; } = 33;

		public long FrameCount { get; private set; }

		/// <summary>
		/// Starts the program on the data folder dataDir, as a device of the given language; serverUrl (e.g. http://127.0.0.1:8080/), when given, replaces
		/// the scheme, host and port of every server address of Config (the site opened in the browser stays).
		/// </summary>
		public Host(string dataDir, string serverUrl = null, SystemLanguage language = SystemLanguage.Japanese)
		{
			Application.systemLanguage = language;
			LanguageOfNewProcess.Forget();
			System.IO.Directory.CreateDirectory(dataDir);
			Application.persistentDataPath = System.IO.Path.GetFullPath(dataDir);
			Application.quitRequested = false;
			Input.Reset();
			ScreenRenderer.BeginFrame();
			ScreenRenderer.EndFrame();
			Assembly.Load(GAME_ASSEMBLY);
			dialogsShown_ = UnityEngine.AndroidPlugins.BririlinPlugin.Dialogs().Length;
			urlsOpened_ = Application.OpenedUrls().Length;
			start_ = new BririlinBase();
			start_.SendMessage("Awake");
			start_.SendMessage("Start");
			if (serverUrl != null) {
				PointServersAt(serverUrl);
			}
		}

		/// <summary>
		/// Points every server address setting (Config's static URL_* strings, the browser's site excepted) at serverUrl.
		/// </summary>
		public static void PointServersAt(string serverUrl)
		{
			Uri server = new Uri(serverUrl);
			foreach (FieldInfo f in typeof(bririlin.common.cfg.Config).GetFields(BindingFlags.Public | BindingFlags.Static)) {
				if (f.FieldType != typeof(string) || !f.Name.StartsWith("URL_") || f.IsLiteral || f.IsInitOnly) {
					continue;
				}
				if (f.Name == "URL_SITE" || f.Name == "URL_VERSIONUP" || f.Name == "URL_PACKAGE") {
					continue;
				}
				string value = (string)f.GetValue(null);
				Uri old;
				if (value == null || !Uri.TryCreate(value, UriKind.Absolute, out old)) {
					continue;
				}
				UriBuilder b = new UriBuilder(old);
				b.Scheme = server.Scheme;
				b.Host = server.Host;
				b.Port = server.Port;
				f.SetValue(null, b.Uri.ToString());
			}
		}

		public bool QuitRequested
		{
			get { return Application.quitRequested; }
		}

		/// <summary>How long the frame being run has been running (0 between frames), in milliseconds.</summary>
		public long FrameBusyMillis()
		{
			return busy_ ? clock_.ElapsedMilliseconds : 0;
		}

		private volatile bool busy_;

		/// <summary>One frame: the input's next event, then Update.</summary>
		public void Frame()
		{
			clock_.Restart();
			busy_ = true;
			Input.NextFrame();
			try {
				start_.SendMessage("Update");
			} catch (Exception e) {
				// Unity logs an exception out of a message and goes on with the next frame
				Console.Error.WriteLine(e);
			}
			busy_ = false;
			FrameCount++;
			int rest = FrameMillis - (int)clock_.ElapsedMilliseconds;
			if (rest > 0) {
				Thread.Sleep(rest);
			}
		}

		public void Frames(int n)
		{
			for (int i = 0; i < n && !QuitRequested; i++) {
				Frame();
			}
		}

		/// <summary>Runs frames until the queued input is used up, then one more.</summary>
		public void Drain()
		{
			while (Input.QueuedCount() > 0 && !QuitRequested) {
				Frame();
			}
			Frame();
		}

		/// <summary>Touches the point (x, y) of the game's screen (game coordinates, as the screen is printed).</summary>
		public void Touch(int x, int y)
		{
			float s = Scale();
			Input.QueueTouch(TouchPhase.Began, x * s, y * s);
			Input.QueueTouch(TouchPhase.Ended, x * s, y * s);
			Drain();
		}

		/// <summary>Presses and releases a key (a name of KEYS).</summary>
		public void Key(string name)
		{
			Hold(name, 0);
		}

		/// <summary>Holds a key down for the given frames, then releases it.</summary>
		public void Hold(string name, int frames)
		{
			KeyCode key;
			if (!KEYS.TryGetValue(name, out key)) {
				throw new ArgumentException("unknown key: " + name + " (keys: " + string.Join(" ", KEYS.Keys) + ")");
			}
			Input.QueueKey(key, true);
			Drain();
			Frames(frames);
			Input.QueueKey(key, false);
			Drain();
		}

		/// <summary>
		/// Answers the device's next text input with text (null: cancelled). The input waits for its answer and the frame
		/// with it, so a test gives the answer before the key or touch that opens the input.
		/// </summary>
		public void Type(string text)
		{
			Input.QueueTypedText(text);
		}

		/// <summary>Game coordinates per screen pixel, inverted: screen pixels per game unit.</summary>
		private static float Scale()
		{
			return bririlin.unity.ui.IApplication.GetCurrentApp().GetScaleRatio(false) / 100F;
		}

		/// <summary>The texts of the last frame, in game coordinates, without the copies drawn as outline or shadow.</summary>
		public List<ScreenText> Texts()
		{
			float s = Scale();
			List<ScreenText> list = new List<ScreenText>();
			foreach (Primitive p in ScreenRenderer.LastFrame()) {
				if (p.Kind != PrimitiveKind.Text || p.Text.Trim().Length == 0 || (p.Color >> 24) == 0) {
					continue;
				}
				ScreenText t = new ScreenText { X = (int)Math.Round(p.X / s), Y = (int)Math.Round(p.Y / s), Text = p.Text };
				int same = list.FindIndex(o => o.Text == t.Text && Math.Abs(o.X - t.X) <= 1 && Math.Abs(o.Y - t.Y) <= 1);
				if (same >= 0) {
					list[same] = t;
				} else {
					list.Add(t);
				}
			}
			return list;
		}

		/// <summary>
		/// The screen as printed: one line per text ("x,y text"), then the device's dialogs shown and the URLs opened in
		/// the browser since the last print.
		/// </summary>
		public string Screen()
		{
			StringBuilder sb = new StringBuilder();
			foreach (ScreenText t in Texts()) {
				sb.Append(t.X.ToString(CultureInfo.InvariantCulture)).Append(',').Append(t.Y.ToString(CultureInfo.InvariantCulture))
					.Append(' ').Append(t.Text.Replace("\n", "\\n")).Append('\n');
			}
			string[] dialogs = UnityEngine.AndroidPlugins.BririlinPlugin.Dialogs();
			for (; dialogsShown_ < dialogs.Length; dialogsShown_++) {
				sb.Append("dialog: ").Append(dialogs[dialogsShown_].Replace("\n", "\\n")).Append('\n');
			}
			string[] urls = Application.OpenedUrls();
			for (; urlsOpened_ < urls.Length; urlsOpened_++) {
				sb.Append("browser: ").Append(urls[urlsOpened_]).Append('\n');
			}
			return sb.ToString();
		}
	}
}
