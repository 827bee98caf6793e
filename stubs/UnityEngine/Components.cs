// Stand-in for the Unity engine, which can't be had here: the components and assets that the game's
// scripts use, holding their state; nothing is drawn or played. Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class Material : Object
	{
		public Color color;
	}

	public class ParticleSystem : Component
	{
	}

	public class Renderer : Component
	{
		public Material material = new Material ();
	}

	public class GUIText : Behaviour
	{
		public string text;
		public Material material = new Material ();
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color;
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// The camera on the object that the scene tags "MainCamera".
		/// </summary>
		public static Camera mainCamera {
			get {
				foreach (var o in Engine.Scene)
					if (o.tag == "MainCamera")
						return o.GetComponent (typeof(Camera)) as Camera;
				return null;
			}
		}

		public Vector3 ScreenToViewportPoint (Vector3 position)
		{
			return new Vector3 (position.x / Screen.width, position.y / Screen.height, position.z);
		}
	}

	public class AudioSource : Behaviour
	{
		/// <summary>
		/// The one-shot sounds asked for, with their volumes: nothing is played here.
		/// </summary>
		public static readonly List<KeyValuePair<AudioClip, float>> Played = new List<KeyValuePair<AudioClip, float>> ();

		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool playOnAwake = true;
		public float time;

		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
		}

		public void Pause ()
		{
			isPlaying = false;
		}

		public void Stop ()
		{
			isPlaying = false;
			time = 0;
		}

		public static void PlayClipAtPoint (AudioClip clip, Vector3 position, float volume)
		{
			Played.Add (new KeyValuePair<AudioClip, float> (clip, volume));
		}
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];

		public void Clear ()
		{
			vertices = new Vector3[0];
			triangles = new int[0];
		}

		/// <summary>
		/// Bounds and vertex order only matter to a renderer, which this stand-in has not.
		/// </summary>
		public void RecalculateBounds ()
		{
		}

		public void Optimize ()
		{
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh = new Mesh ();
	}
}
