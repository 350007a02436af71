// The example: the host's part (what Unity does for the start object) on one device, driven by typed commands.
//   dotnet run --project example -- --data DIR [--server http://127.0.0.1:PORT/] [--lang ja|en]
// Commands (one a line): frames N | touch X Y | key NAME | hold NAME N | type TEXT | cancel | screen | quit
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Example
{
	public static class Program
	{
		private const string USAGE = "commands: frames N | touch X Y | key NAME | hold NAME N | type TEXT | cancel | screen | quit\n"
			+ "keys: left right up down ok soft1 soft2 pound sub";

		/// <summary>Frames run at start (one second), so that the first screen is up.</summary>
		private const int STARTUP_FRAMES = 30;

		public static int Main(string[] args)
		{
			string data = null;
			string server = null;
			UnityEngine.SystemLanguage lang = UnityEngine.SystemLanguage.Japanese;
			for (int i = 0; i + 1 < args.Length; i += 2) {
				if (args[i] == "--data") {
					data = args[i + 1];
				} else if (args[i] == "--server") {
					server = args[i + 1];
				} else if (args[i] == "--lang") {
					lang = args[i + 1] == "en" ? UnityEngine.SystemLanguage.English : UnityEngine.SystemLanguage.Japanese;
				}
			}
			if (data == null) {
				Console.Error.WriteLine("usage: Example --data DIR [--server http://127.0.0.1:PORT/] [--lang ja|en]");
				return 2;
			}
			Host host = new Host(data, server, lang);
			host.Frames(STARTUP_FRAMES);
			Console.WriteLine("started (" + STARTUP_FRAMES + " frames); " + USAGE);
			// The device's text input is a dialog of its own: it waits for its answer while the game's frame waits for it,
			// so typed answers are handed to it as soon as they are read; the other commands wait for their turn.
			BlockingCollection<string> lines = new BlockingCollection<string>();
			Thread reader = new Thread(delegate() {
				string l;
				while ((l = Console.ReadLine()) != null) {
					string c = l.Trim();
					if (c == "cancel") {
						host.Type(null);
					} else if (c.StartsWith("type ")) {
						host.Type(c.Substring(5));
					}
					lines.Add(l);
				}
				lines.CompleteAdding();
			});
			reader.IsBackground = true;
			reader.Start();
			using (Timer watch = new Timer(delegate(object o) {
				if (host.FrameBusyMillis() > 1000 && lines.IsAddingCompleted) {
					// the input has ended while the device's text input waits for an answer: end as on quit
					Environment.Exit(0);
				}
				if (host.FrameBusyMillis() > 1000 && !hinted_) {
					hinted_ = true;
					Console.WriteLine("(the device's text input is open: type TEXT or cancel)");
				}
			}, null, 500, 500)) {
				return Run(host, lines);
			}
		}

		private static volatile bool hinted_;

		private static int Run(Host host, BlockingCollection<string> lines)
		{
			foreach (string line in lines.GetConsumingEnumerable()) {
				hinted_ = false;
				string[] t = line.Trim().Split(new char[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
				if (t.Length == 0) {
					continue;
				}
				string arg = t.Length > 1 ? t[1] : "";
				try {
					switch (t[0]) {
					case "frames":
						host.Frames(int.Parse(arg));
						break;
					case "touch":
						string[] xy = arg.Split(' ');
						host.Touch(int.Parse(xy[0]), int.Parse(xy[1]));
						break;
					case "key":
						host.Key(arg);
						break;
					case "hold":
						string[] kn = arg.Split(' ');
						host.Hold(kn[0], int.Parse(kn[1]));
						break;
					case "type":
					case "cancel":
						host.Frame();
						break;
					case "screen":
						Console.Write(host.Screen());
						break;
					case "quit":
						return 0;
					default:
						Console.WriteLine(USAGE);
						continue;
					}
				} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
					Console.WriteLine("? " + e.Message + "\n" + USAGE);
					continue;
				}
				if (host.QuitRequested) {
					Console.WriteLine("the app quit");
					return 0;
				}
				Console.WriteLine("ok (frame " + host.FrameCount + ")");
			}
			return 0;
		}
	}
}
