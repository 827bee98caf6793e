// Stand-in for the Unity engine, which can't be had here: the scene and one frame step, with the
// time, input and screen that the game's scripts read. Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly List<GameObject> Scene = new List<GameObject> ();

		static GameObject hovered;
		static GameObject pressed;

		/// <summary>
		/// Empties the scene and forgets the mouse, the sounds played and the addresses opened.
		/// </summary>
		public static void Clear ()
		{
			Scene.Clear ();
			hovered = pressed = null;
			Input.mousePosition = Vector3.zero;
			Input.held = Input.wasHeld = false;
			AudioSource.Played.Clear ();
			Application.Opened.Clear ();
		}

		/// <summary>
		/// One frame: Start on each new component, the mouse messages to the topmost enabled
		/// GUITexture under the mouse (a viewport point), then Update on each enabled behaviour.
		/// </summary>
		public static void Step (float deltaTime, Vector2 mouse, bool held)
		{
			Time.deltaTime = deltaTime;
			Input.mousePosition = new Vector3 (mouse.x * Screen.width, mouse.y * Screen.height, 0);
			Input.wasHeld = Input.held;
			Input.held = held;

			foreach (var c in Components ())
				if (!c.started) {
					c.started = true;
					c.Call ("Start", null);
				}

			var over = Under (mouse);
			if (over != hovered) {
				if (hovered != null)
					hovered.SendMessage ("OnMouseExit");
				if (over != null)
					over.SendMessage ("OnMouseEnter");
				hovered = over;
			}
			if (over != null) {
				over.SendMessage ("OnMouseOver");
				if (held && !Input.wasHeld) {
					pressed = over;
					over.SendMessage ("OnMouseDown");
				}
			}
			if (Input.GetMouseButtonUp (0) && pressed != null) {
				pressed.SendMessage ("OnMouseUp");
				pressed = null;
			}

			foreach (var c in Components ()) {
				var behaviour = c as Behaviour;
				if (behaviour != null && behaviour.enabled)
					behaviour.Call ("Update", null);
				var source = c as AudioSource;
				if (source != null && source.isPlaying)
					source.time += deltaTime;
			}
		}

		static List<Component> Components ()
		{
			var all = new List<Component> ();
			foreach (var o in Scene)
				all.AddRange (o.components);
			return all;
		}

		static GameObject Under (Vector2 mouse)
		{
			GUITexture top = null;
			foreach (GUITexture t in Object.FindObjectsOfType (typeof(GUITexture))) {
				Vector3 p = t.transform.position, size = t.transform.localScale;
				if (t.enabled && System.Math.Abs (mouse.x - p.x) <= size.x / 2 && System.Math.Abs (mouse.y - p.y) <= size.y / 2
					&& (top == null || p.z > top.transform.position.z))
					top = t;
			}
			return top == null ? null : top.gameObject;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Input
	{
		internal static bool held;
		internal static bool wasHeld;

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetMouseButtonUp (int button)
		{
			return button == 0 && wasHeld && !held;
		}
	}

	public static class Screen
	{
		public const int width = 800;
		public const int height = 600;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();

		public static float Range (float min, float max)
		{
			return min + (float)random.NextDouble () * (max - min);
		}
	}

	public static class Application
	{
		/// <summary>
		/// The addresses asked for: nothing is opened here.
		/// </summary>
		public static readonly List<string> Opened = new List<string> ();

		public static void OpenURL (string url)
		{
			Opened.Add (url);
		}
	}
}
