// A stand-in for Unity's engine: the components and assets the game's scripts use. No renderer, no sound.
namespace UnityEngine
{
	public enum Space { Self, World }

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = new Quaternion (0, 0, 0, 1);

		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		/// <summary>Turns by the Euler angles in degrees, z first, then x, then y.</summary>
		public void Rotate (float xAngle, float yAngle, float zAngle, Space relativeTo)
		{
			Quaternion turn = Quaternion.AngleAxis (yAngle, Vector3.up) * Quaternion.AngleAxis (xAngle, Vector3.right) * Quaternion.AngleAxis (zAngle, Vector3.forward);
			rotation = relativeTo == Space.Self ? rotation * turn : turn * rotation;
		}

		public void RotateAround (Vector3 point, Vector3 axis, float angle)
		{
			Quaternion turn = Quaternion.AngleAxis (angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}

		public void LookAt (Transform target)
		{
			LookAt (target.position);
		}

		/// <summary>Faces the point with no roll: right stays Cross(up, forward).</summary>
		public void LookAt (Vector3 worldPosition)
		{
			Vector3 look = Vector3.Normalize (worldPosition - position);
			float yaw = System.MathF.Atan2 (look.x, look.z) * Quaternion.Rad2Deg;
			float pitch = System.MathF.Asin (-look.y) * Quaternion.Rad2Deg;
			rotation = Quaternion.AngleAxis (yaw, Vector3.up) * Quaternion.AngleAxis (pitch, Vector3.right);
		}

		public void Translate (Vector3 translation)
		{
			position = position + rotation * translation;
		}

		public void Translate (float x, float y, float z)
		{
			Translate (new Vector3 (x, y, z));
		}

		public Vector3 TransformDirection (Vector3 direction)
		{
			return rotation * direction;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public float drag;
		public float angularDrag;
		public bool useGravity = true;
		internal Vector3 force;

		public void AddForce (Vector3 force)
		{
			this.force = this.force + force;
		}
	}

	public class AudioSource : Component
	{
		public float volume = 1;
		public bool loop;
		public bool isPlaying { get; private set; }
		/// <summary>Seconds played since Play; the engine moves it on each frame while playing.</summary>
		public float time;

		public void Play ()
		{
			isPlaying = true;
			time = 0;
		}

		public void Stop ()
		{
			isPlaying = false;
			time = 0;
		}
	}

	public class Camera : Component
	{
		/// <summary>x, y in pixels from the bottom-left corner, z in world units in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			float halfHeight = position.z * System.MathF.Tan (30 * Quaternion.Deg2Rad);
			float halfWidth = halfHeight * Screen.width / Screen.height;
			Vector3 local = new Vector3 ((position.x / Screen.width * 2 - 1) * halfWidth, (position.y / Screen.height * 2 - 1) * halfHeight, position.z);
			return transform.position + transform.TransformDirection (local);
		}
	}

	public class LineRenderer : Behaviour
	{
		// Unity's default line has two points.
		private Vector3[] positions = new Vector3[2];

		public void SetVertexCount (int count)
		{
			positions = new Vector3[count];
		}

		// Width and colours only matter to a renderer.
		public void SetWidth (float start, float end)
		{
		}

		public void SetColors (Color start, Color end)
		{
		}

		public void SetPosition (int index, Vector3 position)
		{
			positions [index] = position;
		}

		// The host's side: where the line is drawn.
		public Vector3 GetPosition (int index)
		{
			return positions [index];
		}
	}

	public class GUIText : Component
	{
		public string text;
	}

	// The host's side: what Unity's physics would see of a ball.
	public class SphereCollider : Component
	{
		public float radius = 0.5f;
	}

	public class Material : Object
	{
	}

	public class GUISkin : Object
	{
	}

	public class Collision
	{
		public GameObject gameObject { get; private set; }

		internal Collision (GameObject other)
		{
			gameObject = other;
		}
	}
}
