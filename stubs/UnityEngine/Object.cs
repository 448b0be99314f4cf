// A stand-in for Unity's engine: objects, game objects and components, as the game's scripts use them.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		/// <summary>A copy of a GameObject named "name(Clone)" at that place.</summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			// Unlike Unity, which copies the original's components, the copy here gets only a
			// fresh Transform.
			GameObject copy = new GameObject (original.name + "(Clone)");
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>The object leaves the scene t seconds later.</summary>
		public static void Destroy (Object obj, float t)
		{
			Engine.destroys.Add (new Engine.Due (obj, null, Time.time + t));
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		public string tag;

		/// <summary>A new object joins the scene.</summary>
		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public Transform transform { get; private set; }
		public Rigidbody rigidbody { get { return (Rigidbody)GetComponent (typeof(Rigidbody)); } }
		public AudioSource audio { get { return (AudioSource)GetComponent (typeof(AudioSource)); } }
		public Camera camera { get { return (Camera)GetComponent (typeof(Camera)); } }
		public GameObject gameObject { get { return this; } }

		public Component GetComponent (System.Type type)
		{
			return components.Find (c => type.IsInstanceOfType (c));
		}

		public Component GetComponent (string type)
		{
			return components.Find (c => c.GetType ().Name == type);
		}

		public static GameObject Find (string name)
		{
			return Engine.objects.Find (o => o.name == name);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return Engine.objects.Find (o => o.tag == tag);
		}

		// The host's side: what a scene file and the on-screen buttons do.
		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public void SendMessage (string methodName)
		{
			// Unity logs an error when no script has the method; here nothing happens.
			Send (methodName, null);
		}

		internal void Send (string methodName, object argument)
		{
			foreach (Component component in components.ToArray ()) {
				if (component is MonoBehaviour) {
					((MonoBehaviour)component).Call (methodName, argument);
				}
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Camera camera { get { return gameObject.camera; } }

		public Component GetComponent (System.Type type)
		{
			return gameObject.GetComponent (type);
		}

		public Component GetComponent (string type)
		{
			return gameObject.GetComponent (type);
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Unlike Unity, where a disabled script gets no Update or OnGUI, the engine here calls
		/// every MonoBehaviour whatever this holds.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke (string methodName, float time)
		{
			Engine.invokes.Add (new Engine.Due (this, methodName, Time.time + time));
		}

		public void CancelInvoke (string methodName)
		{
			Engine.invokes.RemoveAll (due => due.target == this && due.method == methodName);
		}

		public static void print (object message)
		{
			System.Console.WriteLine (message);
		}

		/// <summary>Calls the named method, private ones included, with the argument if it takes one.</summary>
		internal void Call (string methodName, object argument)
		{
			MethodInfo method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) {
				method.Invoke (this, method.GetParameters ().Length == 0 ? null : new object[] { argument });
			}
		}
	}
}
