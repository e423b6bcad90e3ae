// Stand-in for the Unity engine: its host side, which the example and the tests drive (scenes,
// prefabs, Step and the plain box physics), with Input, Application and WaitForEndOfFrame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// What each scene file would hold, built by the host.
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

		internal static readonly List<GameObject> live = new List<GameObject>();
		internal static readonly List<GameObject> destroyed = new List<GameObject>();
		internal static readonly List<IEnumerator> waiting = new List<IEnumerator>();
		static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
		static bool loading;
		internal static bool stepping;
		internal static string pendingLevel;

		// A prefab is not live: no messages, not found, not in the physics; Instantiate copies it.
		public static void Prefab(GameObject prefab) => Each(prefab, g => live.Remove(g));

		// One fixed step of 0.02 s and one frame.
		public static void Step()
		{
			stepping = true;
			Call(null);
			Call("FixedUpdate");
			Physics();
			Call("Update");
			var resumed = waiting.ToList();
			waiting.Clear();
			foreach (var routine in resumed)
				if (routine.MoveNext()) waiting.Add(routine);
			Input.Clear();
			stepping = false;
			Flush();
			if (pendingLevel != null)
			{
				var level = pendingLevel;
				pendingLevel = null;
				Load(level);
			}
		}

		internal static void Load(string level)
		{
			Flush();
			foreach (var g in live.Where(g => !Root(g).kept).ToList())
			{
				g.destroyed = true;
				live.Remove(g);
			}
			Application.loadedLevelName = level;
			loading = true;
			if (Scenes.TryGetValue(level, out var build)) build();
			loading = false;
			foreach (var g in live.Where(g => g.transform.parent == null).ToList()) Wake(g);
		}

		// Awake for the live, active behaviours below root that have not had it.
		internal static void Wake(GameObject root)
		{
			if (loading || !live.Contains(root)) return;
			Each(root, g =>
			{
				if (!g.activeInHierarchy) return;
				foreach (var b in g.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
				{
					b.awoken = true;
					b.Send("Awake");
				}
			});
		}

		internal static GameObject Copy(GameObject original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<object, object>();
			var copy = Clone(original, map);
			// References inside the copied hierarchy point at the copies.
			foreach (var c in map.Values.OfType<Component>())
				for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is object v && map.TryGetValue(v, out var to)) f.SetValue(c, to);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Wake(copy);
			return copy;
		}

		static GameObject Clone(GameObject original, Dictionary<object, object> map)
		{
			var copy = new GameObject(original.name) { tag = original.tag, active = original.active };
			copy.transform.position = original.transform.position;
			copy.transform.localScale = original.transform.localScale;
			map[original] = copy;
			foreach (var c in original.components.Where(c => !(c is Transform)))
			{
				var k = c.Clone();
				k.gameObject = copy;
				if (k is MonoBehaviour b) b.awoken = b.started = false;
				copy.components.Add(k);
				map[c] = k;
			}
			map[original.transform] = copy.transform;
			foreach (var child in original.transform.children)
				Clone(child.gameObject, map).transform.parent = copy.transform;
			return copy;
		}

		internal static void Each(GameObject g, Action<GameObject> act)
		{
			act(g);
			foreach (var child in g.transform.children.ToList()) Each(child.gameObject, act);
		}

		static GameObject Root(GameObject g) => g.transform.parent == null ? g : Root(g.transform.parent.gameObject);

		// Start where due, then the message, on every active, enabled behaviour.
		static void Call(string message)
		{
			foreach (var b in live.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
			{
				if (!b.awoken || !b.enabled || !b.gameObject.activeInHierarchy || b.gameObject.destroyed) continue;
				if (!b.started)
				{
					b.started = true;
					b.Send("Start");
				}
				if (message != null) b.Send(message);
			}
		}

		static void Flush()
		{
			foreach (var g in destroyed)
			{
				g.transform.parent = null;
				Each(g, o => live.Remove(o));
			}
			destroyed.Clear();
		}

		static List<T> Live<T>() where T : Component
			=> live.Where(g => g.activeInHierarchy && !g.destroyed).Select(g => g.GetComponent<T>()).Where(c => c != null).ToList();

		// A collider belongs to its own object's Rigidbody2D, or else to its nearest parent's.
		static Rigidbody2D Body(GameObject g)
			=> g.GetComponent<Rigidbody2D>() ?? (g.transform.parent == null ? null : Body(g.transform.parent.gameObject));

		// How far two boxes overlap on each axis; scale is not applied.
		static Vector2 Overlap(BoxCollider2D a, BoxCollider2D b)
		{
			var d = a.transform.position - b.transform.position;
			return new Vector2((a.size.x + b.size.x) / 2 - Mathf.Abs(d.x), (a.size.y + b.size.y) / 2 - Mathf.Abs(d.y));
		}

		static void Physics()
		{
			foreach (var body in Live<Rigidbody2D>())
				body.transform.position = body.transform.position + new Vector3(body.velocity.x, body.velocity.y, 0) * 0.02f;
			var boxes = Live<BoxCollider2D>();
			var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			for (var i = 0; i < boxes.Count; i++)
				for (var j = i + 1; j < boxes.Count; j++)
				{
					var overlap = Overlap(boxes[i], boxes[j]);
					if (Body(boxes[i].gameObject) != Body(boxes[j].gameObject) && overlap.x > 0 && overlap.y > 0)
						now.Add((boxes[i], boxes[j]));
				}
			var begun = now.Where(pair => !touching.Contains(pair)).ToList();
			touching = now;
			foreach (var (a, b) in begun)
			{
				var trigger = a.isTrigger || b.isTrigger;
				if (!trigger)
				{
					Bounce(a, b);
					Bounce(b, a);
				}
				Tell(a, b, trigger);
				Tell(b, a, trigger);
			}
		}

		// A moving body that meets a collider with no body turns back along the axis of the smaller overlap.
		static void Bounce(BoxCollider2D a, BoxCollider2D b)
		{
			var body = Body(a.gameObject);
			if (body == null || Body(b.gameObject) != null) return;
			var overlap = Overlap(a, b);
			if (overlap.x < overlap.y) body.velocity.x = -body.velocity.x;
			else body.velocity.y = -body.velocity.y;
		}

		// No message goes to or about an object destroyed in this step.
		static void Tell(BoxCollider2D to, BoxCollider2D other, bool trigger)
		{
			if (to.gameObject.destroyed || other.gameObject.destroyed) return;
			if (trigger) to.gameObject.SendMessage("OnTriggerEnter2D", other);
			else to.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject });
		}
	}

	public static class Input
	{
		static bool held, down, up;

		public static Vector3 mousePosition { get; private set; }
		public static bool GetMouseButtonDown(int button) => down;
		public static bool GetMouseButtonUp(int button) => up;

		// The host's setter, before a step: the mouse's screen point and whether button 0 is held.
		public static void SetMouse(Vector3 position, bool pressed)
		{
			mousePosition = position;
			down |= pressed && !held;
			up |= held && !pressed;
			held = pressed;
		}

		internal static void Clear() => down = up = false;
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static string persistentDataPath
			=> Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "persistentDataPath")).FullName;

		// Asked for during a step, the level loads at the end of it; otherwise at once.
		public static void LoadLevel(string name)
		{
			if (Engine.stepping) Engine.pendingLevel = name;
			else Engine.Load(name);
		}

		// There is no renderer: an empty placeholder file stands for the screenshot.
		public static void CaptureScreenshot(string filename)
			=> File.WriteAllBytes(Path.Combine(persistentDataPath, filename), new byte[0]);
	}

	public class WaitForEndOfFrame { }
}
