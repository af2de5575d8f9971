// Stand-in for Unity (UnityEngine): cameras, renderers, sound, particles, animation and the
// asset placeholders (named, with no content). Nothing is drawn or played aloud. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public Texture(string name) { this.name = name; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(string name) : base(name) { }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class GUISkin : Object
	{
		public GUISkin(string name) { this.name = name; }
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial = new Material();

		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
	}

	/// <summary>Maps screen pixels to world units linearly, 100 pixels a unit around the camera.</summary>
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject obj = GameObject.FindGameObjectWithTag("MainCamera");
				return obj != null ? obj.GetComponent<Camera>() : null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			return transform.position + new Vector3((p.x - Screen.width / 2) / 100f, (p.y - Screen.height / 2) / 100f, p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 d = p - transform.position;
			return new Vector3(d.x * 100f + Screen.width / 2, d.y * 100f + Screen.height / 2, d.z);
		}
	}

	public class AudioListener : Behaviour
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public bool playOnAwake;

		/// <summary>Heard when the source is enabled and not muted and the scene's listener is enabled.</summary>
		public void Play()
		{
			if (!enabled || mute || clip == null) { return; }
			GameObject listener = null;
			foreach (Component component in Engine.components)
			{
				if (component is AudioListener && ((AudioListener)component).enabled) { listener = component.gameObject; }
			}
			if (listener == null) { return; }
			int count;
			Engine.heard.TryGetValue(clip.name, out count);
			Engine.heard[clip.name] = count + 1;
		}

		internal override void Begin()
		{
			if (playOnAwake) { Play(); }
		}
	}

	public class ParticleSystem : Component
	{
		public int particleCount;

		public void Emit(int count) { particleCount += count; }

		public void Clear() { particleCount = 0; }
	}

	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
		public bool loop;
		internal List<AnimationEvent> events = new List<AnimationEvent>();

		public AnimationClip(string name) { this.name = name; }

		public void AddEvent(AnimationEvent animationEvent) { events.Add(animationEvent); }
	}

	public class AnimationState
	{
		public float speed = 1f;
		public float time;
		internal AnimationClip clip;
		internal bool playing;
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name] { get { return states[name]; } }

		public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState { clip = clip }; }

		/// <summary>Plays from the start unless already playing; the others stop.</summary>
		public bool Play(string animation)
		{
			AnimationState state;
			if (!states.TryGetValue(animation, out state)) { return false; }
			foreach (AnimationState other in states.Values)
			{
				if (other != state) { other.playing = false; }
			}
			if (!state.playing) { state.time = 0f; }
			state.playing = true;
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState state in states.Values)
			{
				state.playing = false;
				state.time = 0f;
			}
		}

		internal override void Begin()
		{
			if (playAutomatically && clip != null) { Play(clip.name); }
		}

		internal override void Cloned()
		{
			Dictionary<string, AnimationState> copies = new Dictionary<string, AnimationState>();
			foreach (KeyValuePair<string, AnimationState> pair in states)
			{
				copies[pair.Key] = new AnimationState { speed = pair.Value.speed, time = pair.Value.time, clip = pair.Value.clip, playing = pair.Value.playing };
			}
			states = copies;
		}

		/// <summary>Moves each playing clip's clock; an event whose time is crossed calls its method on this object.</summary>
		internal void Advance(float deltaTime)
		{
			foreach (AnimationState state in new List<AnimationState>(states.Values))
			{
				if (!state.playing) { continue; }
				AnimationClip c = state.clip;
				float from = state.time;
				float to = from + deltaTime * state.speed;
				foreach (AnimationEvent e in c.events)
				{
					int times = c.loop ? (int)(Math.Floor((to - e.time) / c.length) - Math.Floor((from - e.time) / c.length)) : (from < e.time && e.time <= to ? 1 : 0);
					for (int i = 0; i < times && Alive; i++) { Engine.SendTo(gameObject, e.functionName); }
				}
				if (c.loop) { state.time = to % c.length; }
				else if (to >= c.length) { state.playing = false; state.time = 0f; }
				else { state.time = to; }
			}
		}
	}
}
