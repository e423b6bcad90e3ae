// Stand-in for the Unity engine: the physics, rendering, sound and camera components that the
// project calls. Nothing is drawn or heard; Engine.cs moves the bodies.
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode2D { Force, Impulse }

	// Mass 1, no gravity, no drag.
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;

		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			var k = mode == ForceMode2D.Impulse ? 1 : 0.02f;
			velocity = new Vector2(velocity.x + force.x * k, velocity.y + force.y * k);
		}

		// The plain physics turns nothing.
		public void AddTorque(float torque) { }
	}

	public class Collider2D : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public class Collision2D
	{
		public GameObject gameObject { get; internal set; }
	}

	public class Renderer : Component
	{
		public string sortingLayerName;
		public int sortingOrder;
		public Material material;
		public bool enabled = true;
	}

	public class TrailRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class LineRenderer : Renderer
	{
		Vector3[] points = new Vector3[0];

		// No line is drawn, so its width is not kept.
		public void SetWidth(float start, float end) { }
		public void SetVertexCount(int count) => points = new Vector3[count];
		public void SetPosition(int index, Vector3 position) => points[index] = position;
	}

	public class Material
	{
		public Color color;
	}

	public class Sprite { }

	public class AudioClip { }

	// No sound: it keeps the clip that last played.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		internal AudioClip played;
		public void Play() => played = clip;
	}

	// Orthographic: 720 x 1280 pixels show 10 world units of height around the camera.
	public class Camera : Behaviour
	{
		const float Width = 720, Height = 1280, PixelsPerUnit = 128;

		public static Camera main
			=> Engine.live.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			var c = transform.position;
			return new Vector3((p.x - c.x) * PixelsPerUnit + Width / 2, (p.y - c.y) * PixelsPerUnit + Height / 2, p.z - c.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			var c = transform.position;
			return new Vector3((p.x - Width / 2) / PixelsPerUnit + c.x, (p.y - Height / 2) / PixelsPerUnit + c.y, p.z + c.z);
		}
	}
}
