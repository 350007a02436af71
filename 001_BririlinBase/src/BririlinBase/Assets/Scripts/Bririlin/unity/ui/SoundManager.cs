using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace bririlin.unity.ui
{
	/// <summary>
	/// 音のパックと再生器の組
	/// </summary>
	/// <remarks>
	/// パックは UTF-8 の行の並び ('#' 以降は注釈): 1行に1曲、その長さ (ミリ秒)。曲番号は出てきた順
	/// </remarks>
	public class SoundManager
	{
		public SoundPlayer[] sound;
		private AudioClip[] clips_ = new AudioClip[0];

		/// <summary>
		/// audios[i]: 再生器 i の音量の種類 (SoundPlayer.AUDIO_SND / AUDIO_WAV)
		/// </summary>
		public SoundManager(params int[] audios)
		{
			sound = new SoundPlayer[audios.Length];
			for (int i = 0; i < audios.Length; i++) {
				sound[i] = new SoundPlayer(audios[i]);
			}
		}

		public void Load(byte[] data)
		{
			List<AudioClip> clips = new List<AudioClip>();
			foreach (string raw in Encoding.UTF8.GetString(data).Split('\n')) {
				string line = raw;
				int c = line.IndexOf('#');
				if (c >= 0) {
					line = line.Substring(0, c);
				}
				line = line.Trim();
				if (line.Length == 0) {
					continue;
				}
				int ms = int.Parse(line, NumberStyles.Integer, CultureInfo.InvariantCulture);
				clips.Add(AudioClip.Create("sound" + clips.Count, ms, 1, 1000, false));
			}
			clips_ = clips.ToArray();
		}

		/// <summary>
		/// 再生器 player で曲 clip を鳴らす
		/// </summary>
		public void Play(int player, int clip)
		{
			sound[player].Play(clips_[clip]);
		}

		public void Stop(int player)
		{
			sound[player].Stop();
		}
	}
}
