// Stand-in for UnityEngine.Input (touches and keys) and for the device's text input. The host (example/ or a test) queues
// events; NextFrame, called once before each frame's Update, takes the next queued event into the frame's state, so a
// touch down and its up, or a key's press and release, fall on different frames. Touch positions are given as the user
// sees the screen (origin top-left) and kept as Unity gives them (origin bottom-left).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began = 0,
		Ended = 3,
		Canceled = 4,
	}

	public enum KeyCode
	{
		None = 0,
		Return = 13,
		Hash = 35,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		F1 = 282,
		F2 = 283,
		Menu = 319,
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		private class Event
		{
			public bool isTouch;
			public Touch touch;
			public KeyCode key;
			public bool down;
		}

		private static readonly object lock_ = new object();
		private static readonly Queue<Event> events_ = new Queue<Event>();
		private static readonly HashSet<KeyCode> held_ = new HashSet<KeyCode>();
		private static readonly List<Touch> touches_ = new List<Touch>();
		private static KeyCode keyDown_ = KeyCode.None;
		private static readonly Queue<string> texts_ = new Queue<string>();

		/// <summary>Queues a touch event at (x, y), in pixels from the top-left of the screen.</summary>
		public static void QueueTouch(TouchPhase phase, float x, float y)
		{
			Touch t = new Touch();
			t.position = new Vector2(x, Screen.height - y);
			t.phase = phase;
			lock (lock_) {
				events_.Enqueue(new Event { isTouch = true, touch = t });
			}
		}

		/// <summary>Queues a key going down (pressed) or up (released); a key held stays down until its up.</summary>
		public static void QueueKey(KeyCode key, bool down)
		{
			lock (lock_) {
				events_.Enqueue(new Event { key = key, down = down });
			}
		}

		/// <summary>How many events are still queued.</summary>
		public static int QueuedCount()
		{
			lock (lock_) {
				return events_.Count;
			}
		}

		/// <summary>Starts a frame: takes the next queued event.</summary>
		public static void NextFrame()
		{
			lock (lock_) {
				touches_.Clear();
				keyDown_ = KeyCode.None;
				if (events_.Count == 0) {
					return;
				}
				Event e = events_.Dequeue();
				if (e.isTouch) {
					touches_.Add(e.touch);
				} else if (e.down) {
					held_.Add(e.key);
					keyDown_ = e.key;
				} else {
					held_.Remove(e.key);
				}
			}
		}

		public static int touchCount
		{
			get { lock (lock_) { return touches_.Count; } }
		}

		public static Touch GetTouch(int index)
		{
			lock (lock_) {
				return touches_[index];
			}
		}

		public static bool GetKey(KeyCode key)
		{
			lock (lock_) {
				return held_.Contains(key);
			}
		}

		public static bool GetKeyDown(KeyCode key)
		{
			lock (lock_) {
				return keyDown_ == key;
			}
		}

		/// <summary>Queues the answer to the device's next text input: the typed text, or null for cancel.</summary>
		public static void QueueTypedText(string text)
		{
			lock (lock_) {
				texts_.Enqueue(text);
			}
		}

		/// <summary>Takes the next typed answer; false while the user has typed none.</summary>
		public static bool TryTakeTypedText(out string text)
		{
			lock (lock_) {
				if (texts_.Count == 0) {
					text = null;
					return false;
				}
				text = texts_.Dequeue();
				return true;
			}
		}

		/// <summary>Forgets every queued event, held key and typed answer (a new device).</summary>
		public static void Reset()
		{
			lock (lock_) {
				events_.Clear();
				held_.Clear();
				touches_.Clear();
				texts_.Clear();
				keyDown_ = KeyCode.None;
			}
		}
	}
}
