// Stand-in for the game engine (not the engine): the built-in components the scripts use. Nothing is
// drawn or heard: cameras hold their size, sound sources play nothing, particle systems only live a
// second. Animations keep clips with a length and an end event, a method sent to the object's scripts.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public float volume = 1f;

		public bool loop;

		public void Play()
		{
		}

		public void PlayOneShot(AudioClip clip)
		{
		}

		public void Stop()
		{
		}
	}

	public class ParticleSystem : Component
	{
		private float fEndTime;

		public void Play()
		{
			this.fEndTime = Time.time + 1f;
		}

		public void Stop()
		{
			this.fEndTime = 0f;
		}

		public bool IsAlive()
		{
			return Time.time < this.fEndTime;
		}
	}

	public class Animation : Behaviour
	{
		private class Clip
		{
			public float fLength;

			public string endEvent;
		}

		/// <summary>
		/// The clip that plays whenever the object becomes active, or null.
		/// </summary>
		public string clip;

		private Dictionary<string, Clip> clips = new Dictionary<string, Clip>();

		private string playing;

		private float fTime;

		public void AddClip(string name, float fLength, string endEvent)
		{
			Clip newClip = new Clip();
			newClip.fLength = fLength;
			newClip.endEvent = endEvent;
			this.clips[name] = newClip;
		}

		public void Play(string name)
		{
			this.playing = name;
			this.fTime = 0f;
		}

		internal void Advance(float deltaTime)
		{
			if (this.playing == null)
			{
				return;
			}
			this.fTime += deltaTime;
			Clip current = this.clips[this.playing];
			if (this.fTime >= current.fLength)
			{
				this.playing = null;
				EngineLoop.SendMessage(base.gameObject, current.endEvent);
			}
		}
	}

	public class CircleCollider2D : Behaviour
	{
		public float radius = 0.5f;
	}

	public class BoxCollider2D : Behaviour
	{
		public Vector2 size = new Vector2(1f, 1f);
	}

	public struct ContactPoint2D
	{
		public Vector2 normal;
	}

	public class Collision2D
	{
		public GameObject gameObject;

		public ContactPoint2D[] contacts;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// Loads the scene of that build index at the end of the frame.
		/// </summary>
		public static void LoadScene(int sceneBuildIndex)
		{
			EngineLoop.iPendingScene = sceneBuildIndex;
		}
	}
}
