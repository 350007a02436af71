using UnityEngine;

namespace bririlin.unity.ui
{
	/// <summary>
	/// 音の再生器。GetInstance() は全体の音量 (AUDIO_SND: BGM, AUDIO_WAV: 効果音) を持つ
	/// </summary>
	public class SoundPlayer
	{
		public const int AUDIO_SND = 0;
		public const int AUDIO_WAV = 1;

		public const int ST_STOP = 0;
		public const int ST_PLAYING = 1;

		private static readonly SoundPlayer instance_ = new SoundPlayer(AUDIO_SND);
		private static readonly int[] volume_ = { 255, 255 };
		private static readonly bool[] mute_ = { false, false };

		private readonly AudioSource source_ = new GameObject("SoundPlayer").AddComponent<AudioSource>();
		private readonly int audio_;
		private int loop_ = -1;

		public SoundPlayer(int audio)
		{
			audio_ = audio;
		}

		public static SoundPlayer GetInstance()
		{
			return instance_;
		}

		public void SetVolume(int audio, int volume)
		{
			volume_[audio] = volume;
		}

		public void SetMute(int audio, bool mute)
		{
			mute_[audio] = mute;
		}

		/// <summary>
		/// 繰り返し (0: ずっと繰り返す。設定しなければ1回だけ鳴らす)
		/// </summary>
		public void SetLoop(int loop)
		{
			loop_ = loop;
		}

		public void Play(AudioClip clip)
		{
			source_.clip = clip;
			source_.loop = loop_ == 0;
			source_.volume = volume_[audio_] / 255F;
			source_.mute = mute_[audio_];
			source_.Play();
		}

		public void Stop()
		{
			source_.Stop();
		}

		public int GetState()
		{
			return source_.isPlaying ? ST_PLAYING : ST_STOP;
		}
	}
}
