// Small working replacement for the HOTween tween library, which is not to be had here, written
// from the scripts' calls: tweens and sequences move public properties frame by frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Holoville.HOTween {

	/// <summary>
	/// Only three ease curves exist in this stub, whereas HOTween itself offers many more, such as
	/// bounce and elastic ones.
	/// </summary>
	public enum EaseType { Linear, EaseInQuad, EaseOutQuad }

	public class TweenParms {
		internal List<(string name, object end, bool relative)> props = new List<(string, object, bool)> ();
		internal EaseType ease = EaseType.EaseOutQuad;
		internal int loops = 1;
		internal Action onComplete;

		public TweenParms Prop (string name, object endValue, bool isRelative = false) { props.Add ((name, endValue, isRelative)); return this; }
		public TweenParms Ease (EaseType easeType) { ease = easeType; return this; }
		public TweenParms Loops (int count) { loops = count; return this; }
		public TweenParms OnComplete (Action callback) { onComplete = callback; return this; }
	}

	public class SequenceParms {
		internal int loops = 1;
		public SequenceParms Loops (int count) { loops = count; return this; }
	}

	public abstract class Playable {
		internal int loops = 1, played;
		internal Action onComplete;

		// Plays one pass on from where it stands; returns the time left over when the pass ends, else -1.
		internal abstract float Run (float dt);
		internal abstract void Rewind ();

		internal float Advance (float dt) {
			while ((dt = Run (dt)) >= 0) {
				if (++played == loops) {
					onComplete?.Invoke ();
					return dt;
				}
				Rewind ();
			}
			return -1;
		}
	}

	public class Tween : Playable {
		object target;
		float duration, elapsed;
		TweenParms parms;
		Vector3[] from, to;

		internal Tween (object target, float duration, TweenParms parms) {
			this.target = target;
			this.duration = duration;
			this.parms = parms;
			loops = parms.loops;
			onComplete = parms.onComplete;
		}

		internal override float Run (float dt) {
			// Only properties are looked up here, so naming a field fails with a null reference,
			// whereas HOTween also tweens public fields.
			var props = parms.props.Select (p => target.GetType ().GetProperty (p.name)).ToArray ();
			if (from == null) {
				from = props.Select (p => Angles (p.GetValue (target))).ToArray ();
				to = parms.props.Select ((p, i) => p.relative ? from [i] + Angles (p.end) : Angles (p.end)).ToArray ();
			}
			elapsed += dt;
			bool done = elapsed >= duration;
			float k = done ? 1 : elapsed / duration;
			float eased = parms.ease == EaseType.Linear ? k : parms.ease == EaseType.EaseInQuad ? k * k : 1 - (1 - k) * (1 - k);
			for (int i = 0; i < props.Length; i++)
				props [i].SetValue (target, Value (props [i].PropertyType, done ? to [i] : from [i] + (to [i] - from [i]) * eased));
			return done ? elapsed - duration : -1;
		}

		internal override void Rewind () {
			elapsed = 0;
		}

		static Vector3 Angles (object value) {
			return value is Vector3 v ? v : value is Quaternion q ? q.eulerAngles : new Vector3 (Convert.ToSingle (value), 0, 0);
		}

		static object Value (Type type, Vector3 v) {
			return type == typeof (float) ? v.x : type == typeof (Quaternion) ? Quaternion.Euler (v.x, v.y, v.z) : (object)v;
		}
	}

	public class Sequence : Playable {
		List<Playable> items = new List<Playable> ();
		int index;
		bool killed;

		public Sequence (SequenceParms parms = null) {
			loops = parms?.loops ?? 1;
		}

		public void Append (Playable tween) {
			HOTween.playing.Remove (tween);
			items.Add (tween);
		}

		public void AppendInterval (float seconds) { items.Add (new Tween (null, seconds, new TweenParms ())); }
		public void AppendCallback (Action callback) { items.Add (new Tween (null, 0, new TweenParms ().OnComplete (callback))); }

		public void Play () {
			if (!killed)
				HOTween.Play (this);
		}

		public void Restart () {
			played = 0;
			Rewind ();
			Play ();
		}

		public void Pause () { HOTween.playing.Remove (this); }

		public void Kill () {
			killed = true;
			Pause ();
		}

		internal override float Run (float dt) {
			for (; index < items.Count; index++)
				if ((dt = items [index].Advance (dt)) < 0)
					return -1;
			return dt;
		}

		internal override void Rewind () {
			index = 0;
			foreach (var item in items) {
				item.played = 0;
				item.Rewind ();
			}
		}
	}

	public static class HOTween {
		internal static List<Playable> playing = new List<Playable> ();
		static GameObject driver;

		public static Tween To (object target, float duration, TweenParms parms) {
			var tween = new Tween (target, duration, parms);
			Play (tween);
			return tween;
		}

		internal static void Play (Playable playable) {
			if (driver == null)
				driver = new GameObject ("HOTween").AddComponent<Driver> ().gameObject;
			if (!playing.Contains (playable))
				playing.Add (playable);
		}

		class Driver : MonoBehaviour {
			void Update () {
				foreach (var playable in playing.ToList ())
					if (playing.Contains (playable) && playable.Advance (Time.deltaTime) >= 0)
						playing.Remove (playable);
			}
		}
	}
}
