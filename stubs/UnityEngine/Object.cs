// Stand-in for the Unity engine, which can't be had here: objects and components made in code,
// with only the members that the game's scripts call. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Copies the component's whole object into the scene and returns the copy's component.
		/// </summary>
		public static Object Instantiate (Object original)
		{
			var component = (Component)original;
			var source = component.gameObject;
			var copy = new GameObject (source.name + "(Clone)");
			copy.components.Clear ();
			foreach (var c in source.components) {
				var clone = (Component)c.MemberwiseClone ();
				clone.gameObject = copy;
				clone.started = false;
				copy.components.Add (clone);
			}
			copy.transform = (Transform)copy.GetComponent (typeof(Transform));
			return copy.components[source.components.IndexOf (component)];
		}

		public static void Destroy (Object obj)
		{
			Engine.Scene.Remove (obj as GameObject);
		}

		public static Object[] FindObjectsOfType (Type type)
		{
			var found = new List<Object> ();
			foreach (var o in Engine.Scene)
				found.AddRange (o.GetComponents (type));
			return found.ToArray ();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.Scene.Add (this);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			var component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public Component GetComponent (Type type)
		{
			foreach (var c in components)
				if (type.IsInstanceOfType (c))
					return c;
			return null;
		}

		public Component[] GetComponents (Type type)
		{
			return components.FindAll (type.IsInstanceOfType).ToArray ();
		}

		/// <summary>
		/// Calls the method of that name, private ones too, on each component that has one.
		/// </summary>
		public void SendMessage (string methodName, object value = null)
		{
			foreach (var c in components.ToArray ())
				c.Call (methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool started;

		public Transform transform { get { return gameObject.transform; } }
		public GUIText guiText { get { return GetComponent (typeof(GUIText)) as GUIText; } }
		public GUITexture guiTexture { get { return GetComponent (typeof(GUITexture)) as GUITexture; } }
		public Renderer renderer { get { return GetComponent (typeof(Renderer)) as Renderer; } }

		public Component GetComponent (Type type)
		{
			return gameObject.GetComponent (type);
		}

		public Component[] GetComponents (Type type)
		{
			return gameObject.GetComponents (type);
		}

		internal void Call (string methodName, object value)
		{
			var method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke (this, method.GetParameters ().Length == 0 ? null : new object[] { value });
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		/// <summary>
		/// Rotation is not kept: nothing here draws the scene or reads it back.
		/// </summary>
		public void LookAt (Vector3 worldPosition, Vector3 worldUp)
		{
		}
	}
}
