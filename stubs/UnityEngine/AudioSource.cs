// Stand-in for UnityEngine.AudioClip and UnityEngine.AudioSource: no sound is made; a clip that is played counts as
// playing for its length (real time), then stops, unless it loops.
using System.Diagnostics;

namespace UnityEngine
{
	public class AudioClip
	{
		public int samples { get; private set; }
		public int frequency { get; private set; }

		/// <summary>Length in seconds.</summary>
		public float length { get { return frequency > 0 ? (float)samples / frequency : 0F; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip c = new AudioClip();
			c.samples = lengthSamples;
			c.frequency = frequency;
			return c;
		}
	}

	public class AudioSource
	{
		private readonly Stopwatch watch_ = new Stopwatch();
		private bool started_;

		/// <summary>A component: made only by GameObject.AddComponent, as in Unity.</summary>
		internal AudioSource()
		{
		}

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1F;
		public bool mute { get; set; }

		public bool isPlaying
		{
			get {
				lock (watch_) {
					if (!started_ || clip == null) {
						return false;
					}
					return loop || watch_.Elapsed.TotalSeconds < clip.length;
				}
			}
		}

		public void Play()
		{
			lock (watch_) {
				started_ = true;
				watch_.Restart();
			}
		}

		public void Stop()
		{
			lock (watch_) {
				started_ = false;
				watch_.Reset();
			}
		}
	}
}
