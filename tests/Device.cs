// The tests' device: drives the program exactly as the example does (example/Host.cs), on a fresh data folder of its
// own unless one is given, with shorter frames.
using System;
using System.IO;
using UnityEngine;

namespace Tests
{
	public class Device : Example.Host
	{
		public readonly string DataDir;

		public Device(string dataDir = null, string serverUrl = null, SystemLanguage language = SystemLanguage.Japanese)
			: base(dataDir = dataDir ?? NewDataDir(), serverUrl, language)
		{
			DataDir = dataDir;
			FrameMillis = 10;
		}

		/// <summary>A new, empty data folder (a new device).</summary>
		public static string NewDataDir()
		{
			return Path.Combine(Path.GetTempPath(), "device-" + Guid.NewGuid().ToString("N"));
		}
	}
}
