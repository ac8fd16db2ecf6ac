// Stand-in for Unity's legacy animation (Animation, AnimationState, AnimationClip, AnimationEvent): no
// curves are sampled, but Play/CrossFade/Blend/Stop keep the states, time advances with Time, a clip that
// does not loop stops after its length, and a clip's events send their function when its time is passed.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum AnimationBlendMode { Blend = 0, Additive = 1 }

	/// <summary>
	/// This stub has no keys and evaluates nothing, unlike Unity, where an AnimationCurve holds
	/// keyframes and Evaluate samples them.
	/// </summary>
	public sealed class AnimationCurve { }

	public sealed class AnimationEvent
	{
		public float time;
		public string functionName;
		public string stringParameter;
		public float floatParameter;
		public int intParameter;
		public Object objectReferenceParameter;
	}

	public sealed class AnimationClip : Object
	{
		readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();
		/// <summary>
		/// Here length is a settable field that starts at one second. In Unity it is read-only and
		/// comes from the clip's curves.
		/// </summary>
		public float length = 1f;
		public float frameRate = 30f;
		public WrapMode wrapMode = WrapMode.Default;
		public AnimationClip() { }
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
		public void AddEvent(AnimationEvent evt) { m_Events.Add(evt); m_Events.Sort((a, b) => a.time.CompareTo(b.time)); }
		public AnimationEvent[] events { get { return m_Events.ToArray(); } }
		/// <summary>
		/// This stub leaves the object as it is, unlike Unity, which poses the object at the given
		/// time.
		/// </summary>
		public void SampleAnimation(GameObject go, float time) { }
	}

	public sealed class AnimationState
	{
		internal Animation m_Owner;
		internal float m_TargetWeight, m_FadeSpeed;
		internal bool m_StopAtZero;
		public AnimationClip clip { get; internal set; }
		public string name { get; set; }
		public bool enabled { get; set; }
		public float weight { get; set; }
		public float time { get; set; }
		public float speed { get; set; } = 1f;
		public int layer { get; set; }
		public WrapMode wrapMode { get; set; }
		public AnimationBlendMode blendMode { get; set; }
		public float length { get { return clip != null ? clip.length : 0f; } }
		public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }

		internal WrapMode Wrap { get { return wrapMode != WrapMode.Default ? wrapMode : (clip.wrapMode != WrapMode.Default ? clip.wrapMode : m_Owner.wrapMode); } }

		internal void FadeTo(float target, float fadeLength, bool stopAtZero)
		{
			m_TargetWeight = target;
			m_StopAtZero = stopAtZero;
			if (fadeLength <= 0f) { weight = target; m_FadeSpeed = 0f; if (target <= 0f && stopAtZero) Stop(); }
			else m_FadeSpeed = Mathf.Abs(target - weight) / fadeLength;
		}

		internal void Stop() { enabled = false; time = 0f; weight = 0f; m_FadeSpeed = 0f; }

		internal void Update(float dt)
		{
			if (m_FadeSpeed > 0f)
			{
				weight = Mathf.MoveTowards(weight, m_TargetWeight, m_FadeSpeed * dt);
				if (weight == m_TargetWeight) { m_FadeSpeed = 0f; if (weight <= 0f && m_StopAtZero) { Stop(); return; } }
			}
			float before = time;
			time += dt * speed;
			FireEvents(before, time);
			WrapMode w = Wrap;
			if ((w == WrapMode.Once || w == WrapMode.Default) && length > 0f && time >= length) Stop();
		}

		void FireEvents(float from, float to)
		{
			if (clip == null || to <= from) return;
			AnimationEvent[] events = clip.events;
			if (events.Length == 0) return;
			bool loops = Wrap == WrapMode.Loop && length > 0f;
			foreach (AnimationEvent e in events)
			{
				bool hit = loops
					? Mathf.Floor((to - e.time) / length) > Mathf.Floor((from - e.time) / length) || (from == 0f && e.time == 0f)
					: (e.time > from || (from == 0f && e.time == 0f)) && e.time <= to;
				if (!hit) continue;
				GameObject go = m_Owner.gameObject;
				// This stub never sends floatParameter or intParameter. Unity passes them to a
				// receiver whose function takes a float or an int.
				if (e.objectReferenceParameter != null) go.SendMessage(e.functionName, e.objectReferenceParameter);
				else if (e.stringParameter != null) go.SendMessage(e.functionName, e.stringParameter);
				else go.SendMessage(e.functionName);
			}
		}
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> m_States = new List<AnimationState>();
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode = WrapMode.Default;
		public bool animatePhysics;
		bool m_AutoPlayed;

		public IEnumerator GetEnumerator() { return new List<AnimationState>(m_States).GetEnumerator(); }
		public AnimationState this[string name] { get { return m_States.Find(s => s.name == name); } }
		public bool isPlaying { get { return m_States.Exists(s => s.enabled); } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }
		public int GetClipCount() { return m_States.Count; }
		public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s != null ? s.clip : null; }

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState s = this[newName];
			if (s == null) { s = new AnimationState { m_Owner = this, name = newName }; m_States.Add(s); }
			s.clip = clip;
		}
		public void RemoveClip(string name) { m_States.RemoveAll(s => s.name == name); }

		AnimationState State(string name)
		{
			AnimationState s = this[name];
			if (s == null && clip != null && clip.name == name) { AddClip(clip, name); s = this[name]; }
			if (s == null) Debug.LogWarning("The animation state " + name + " could not be played because it couldn't be found!");
			return s;
		}

		public bool Play() { return clip != null && Play(clip.name, PlayMode.StopSameLayer); }
		public bool Play(PlayMode mode) { return clip != null && Play(clip.name, mode); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState s = State(animation);
			if (s == null) return false;
			foreach (AnimationState o in m_States)
				if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) o.Stop();
			if (!s.enabled) s.time = 0f;
			s.enabled = true;
			s.weight = 1f;
			s.m_FadeSpeed = 0f;
			return true;
		}

		public void CrossFade(string animation) { CrossFade(animation, 0.3f, PlayMode.StopSameLayer); }
		public void CrossFade(string animation, float fadeLength) { CrossFade(animation, fadeLength, PlayMode.StopSameLayer); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode)
		{
			AnimationState s = State(animation);
			if (s == null) return;
			foreach (AnimationState o in m_States)
				if (o != s && o.enabled && (mode == PlayMode.StopAll || o.layer == s.layer)) o.FadeTo(0f, fadeLength, true);
			if (!s.enabled) { s.time = 0f; s.weight = 0f; }
			s.enabled = true;
			s.FadeTo(1f, fadeLength, false);
		}

		public void Blend(string animation) { Blend(animation, 1f, 0.3f); }
		public void Blend(string animation, float targetWeight) { Blend(animation, targetWeight, 0.3f); }
		public void Blend(string animation, float targetWeight, float fadeLength)
		{
			AnimationState s = State(animation);
			if (s == null) return;
			if (!s.enabled) { s.time = 0f; s.weight = 0f; }
			s.enabled = true;
			s.FadeTo(targetWeight, fadeLength, false);
		}

		public void Stop() { foreach (AnimationState s in m_States) s.Stop(); }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) s.Stop(); }
		public void Rewind() { foreach (AnimationState s in m_States) s.time = 0f; }
		public void Rewind(string name) { AnimationState s = this[name]; if (s != null) s.time = 0f; }
		/// <summary>
		/// This does nothing in this stub, unlike Unity, which applies the current states to the
		/// object at once.
		/// </summary>
		public void Sample() { }

		internal static void UpdateAll(float dt)
		{
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.m_Active) continue;
				foreach (Component c in go.m_Components.ToArray())
				{
					Animation a = c as Animation;
					if (a == null || !a.enabled || a.m_Destroyed) continue;
					if (a.playAutomatically && !a.m_AutoPlayed && a.clip != null) { a.m_AutoPlayed = true; a.Play(); continue; }
					foreach (AnimationState s in a.m_States.ToArray()) if (s.enabled) s.Update(dt);
				}
			}
		}

		internal override void CopyFrom(Component source, Cloner cloner)
		{
			Animation a = (Animation)source;
			m_Enabled = a.m_Enabled;
			clip = a.clip;
			playAutomatically = a.playAutomatically;
			wrapMode = a.wrapMode;
			foreach (AnimationState s in a.m_States) { AddClip(s.clip, s.name); this[s.name].wrapMode = s.wrapMode; this[s.name].layer = s.layer; this[s.name].speed = s.speed; }
		}
	}
}
