// Stand-in for the Unity engine: objects, components and the scripts' base class, with only the
// members that the project calls. Engine.cs holds the host side that runs them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
			=> Engine.Copy((GameObject)original, position, rotation);

		// Takes effect at the end of the step; from now on the object gets no messages.
		public static void Destroy(Object obj)
		{
			if (obj is GameObject g)
			{
				Engine.Each(g, o => o.destroyed = true);
				Engine.destroyed.Add(g);
			}
		}

		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, destroyed, kept;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.live.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal string path => transform.parent == null ? name : transform.parent.gameObject.path + "/" + name;

		public void SetActive(bool value)
		{
			active = value;
			if (value) Engine.Wake(this);
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			Engine.Wake(this);
			return c;
		}

		// Active live objects only; a name with '/' is a path down from a root object.
		public static GameObject Find(string name)
			=> Engine.live.FirstOrDefault(g => g.activeInHierarchy && (name.Contains('/') ? g.path : g.name) == name);

		public void SendMessage(string methodName, object value)
		{
			foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Send(methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		internal Component Clone() => (Component)MemberwiseClone();
	}

	public class Transform : Component
	{
		Vector3 at;
		Transform up;
		internal readonly List<Transform> children = new List<Transform>();
		public Quaternion rotation;
		public Vector3 localScale = new Vector3(1, 1, 1);

		// World position; children move with their parent.
		public Vector3 position
		{
			get => at;
			set { var d = value - at; Engine.Each(gameObject, g => g.transform.at = g.transform.at + d); }
		}

		// Setting it keeps the world position.
		public Transform parent
		{
			get => up;
			set { up?.children.Remove(this); up = value; value?.children.Add(this); }
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		// Runs to its first yield now; it resumes at the end of each step until it ends.
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext()) Engine.waiting.Add(routine);
		}

		// Messages reach the scripts' own methods by name, private ones too.
		internal void Send(string message, object value = null)
		{
			var m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
		}
	}
}
