// A stand-in for Unity's engine: the host's side, for example/ and the tests. It holds the scene, runs
// its frames (one physics step of 0.02 s each) and plays the player's buttons, keys, joystick and clicks.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Due
		{
			public Object target;
			public string method;
			public float time;

			public Due (Object target, string method, float time)
			{
				this.target = target;
				this.method = method;
				this.time = time;
			}
		}

		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Due> invokes = new List<Due> ();
		internal static List<Due> destroys = new List<Due> ();
		internal static HashSet<string> pressed = new HashSet<string> ();
		internal static Dictionary<string, float> axes = new Dictionary<string, float> ();
		internal static string click;
		internal static float? slider;
		static HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)> ();
		static int frames;

		/// <summary>The lines the last OnGUI pass drew: "[text]" a button, "|text|" a text field.</summary>
		public static List<string> Drawn = new List<string> ();
		public static bool QuitAsked { get; internal set; }
		public static IEnumerable<GameObject> Objects { get { return objects; } }

		public static void Clear ()
		{
			objects.Clear ();
			invokes.Clear ();
			destroys.Clear ();
			touching.Clear ();
			pressed.Clear ();
			axes.Clear ();
			Drawn.Clear ();
			click = null;
			slider = null;
			frames = 0;
			Time.time = 0;
			QuitAsked = false;
		}

		/// <summary>Presses a button or key for the next frame.</summary>
		public static void Press (string name)
		{
			pressed.Add (name);
		}

		/// <summary>Holds an axis ("Horizontal", "Vertical") at a value from -1 to 1 until it is set again.</summary>
		public static void Hold (string axisName, float value)
		{
			axes [axisName] = value;
		}

		/// <summary>Clicks the GUI button with that text in the next frame.</summary>
		public static void Click (string text)
		{
			click = text;
		}

		/// <summary>Drags the slider to the value in the next frame.</summary>
		public static void Slide (float value)
		{
			slider = value;
		}

		public static void Run (float seconds)
		{
			for (int i = 0; i < System.Math.Max (1, System.Math.Round (seconds / Time.deltaTime)); i++) {
				Frame ();
			}
		}

		public static void Frame ()
		{
			Time.time = frames++ * Time.deltaTime;
			foreach (MonoBehaviour behaviour in All<MonoBehaviour> ()) {
				if (!behaviour.started) {
					behaviour.started = true;
					behaviour.Call ("Start", null);
				}
			}
			SendAll ("FixedUpdate");
			Physics ();
			SendAll ("Update");
			foreach (Due due in TakeDue (invokes)) {
				((MonoBehaviour)due.target).Call (due.method, null);
			}
			foreach (Due due in TakeDue (destroys)) {
				objects.Remove (due.target as GameObject);
			}
			// A click or a drag is an event pass of its own; the repaint pass after it shows what it changed.
			for (int pass = click != null || slider.HasValue ? 2 : 1; pass > 0; pass--) {
				Drawn.Clear ();
				SendAll ("OnGUI");
				click = null;
				slider = null;
			}
			pressed.Clear ();
			foreach (AudioSource source in All<AudioSource> ()) {
				source.time += source.isPlaying ? Time.deltaTime : 0;
			}
		}

		static void SendAll (string methodName)
		{
			foreach (MonoBehaviour behaviour in All<MonoBehaviour> ()) {
				behaviour.Call (methodName, null);
			}
		}

		static List<Due> TakeDue (List<Due> list)
		{
			List<Due> due = list.FindAll (d => d.time <= Time.time + 0.001f);
			list.RemoveAll (due.Contains);
			return due;
		}

		static List<T> All<T> () where T : Component
		{
			List<T> all = new List<T> ();
			foreach (GameObject o in objects.ToArray ()) {
				foreach (Component component in o.components) {
					if (component is T) {
						all.Add ((T)component);
					}
				}
			}
			return all;
		}

		/// <summary>Moves every Rigidbody (no gravity) and reports the spheres that begin to touch.</summary>
		static void Physics ()
		{
			float dt = Time.deltaTime;
			foreach (Rigidbody body in All<Rigidbody> ()) {
				body.velocity = (body.velocity + body.force * (dt / body.mass)) * (1 - body.drag * dt);
				body.force = new Vector3 (0, 0, 0);
				body.transform.position = body.transform.position + body.velocity * dt;
			}
			List<SphereCollider> spheres = All<SphereCollider> ();
			HashSet<(SphereCollider, SphereCollider)> now = new HashSet<(SphereCollider, SphereCollider)> ();
			for (int i = 0; i < spheres.Count; i++) {
				for (int j = i + 1; j < spheres.Count; j++) {
					SphereCollider a = spheres [i], b = spheres [j];
					Vector3 between = b.transform.position - a.transform.position;
					if ((a.rigidbody == null && b.rigidbody == null) || between.magnitude >= a.radius + b.radius) {
						continue;
					}
					now.Add ((a, b));
					if (touching.Contains ((a, b))) {
						continue;
					}
					if (a.rigidbody != null && b.rigidbody != null) {
						Bounce (a.rigidbody, b.rigidbody, Vector3.Normalize (between));
					}
					a.gameObject.Send ("OnCollisionEnter", new Collision (b.gameObject));
					b.gameObject.Send ("OnCollisionEnter", new Collision (a.gameObject));
				}
			}
			touching = now;
		}

		/// <summary>An elastic knock: the two trade their velocities along the line between them, by mass.</summary>
		static void Bounce (Rigidbody a, Rigidbody b, Vector3 line)
		{
			float ua = Vector3.Dot (a.velocity, line), ub = Vector3.Dot (b.velocity, line), total = a.mass + b.mass;
			float va = ((a.mass - b.mass) * ua + 2 * b.mass * ub) / total;
			float vb = ((b.mass - a.mass) * ub + 2 * a.mass * ua) / total;
			a.velocity = a.velocity + line * (va - ua);
			b.velocity = b.velocity + line * (vb - ub);
		}
	}
}
