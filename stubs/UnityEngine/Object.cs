// Engine stand-in: a plain replacement for the parts of Unity's object model that the project's
// scripts call (objects, components, behaviours and their messages). It is not Unity and renders
// nothing; what a player would see is written to the console.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		internal bool destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Object o && this == o;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return Instantiate(original, null, true);
		}

		/// <summary>
		/// Copies a GameObject with copies of its components; their Awake and OnEnable follow.
		/// </summary>
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
		{
			var source = (GameObject)(Object)original;
			var copy = new GameObject(source.name + "(Clone)") { activeSelf = source.activeSelf };
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			foreach (var component in source.components)
			{
				if (!(component is Transform))
					copy.Attach(component.Copy());
			}
			return (T)(Object)copy;
		}

		public static void Destroy(Object obj, float t = 0f)
		{
			if (obj == null)
				return;
			if (t > 0f)
				Engine.destroys.Add((obj, Time.time + t));
			else
				obj.Kill();
		}

		internal virtual void Kill()
		{
			destroyed = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (var go in Engine.objects)
			{
				Object found = type.IsInstanceOfType(go) ? go : go.GetComponent(type);
				if (go.activeSelf && found != null)
					return found;
			}
			return null;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();

		public Transform transform { get; private set; }

		public bool activeSelf { get; internal set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			Attach(transform = new Transform());
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.Find(go => go.activeSelf && go.name == name);
		}

		/// <summary>
		/// Awake on the first activation, then OnEnable; OnDisable when hidden.
		/// </summary>
		public void SetActive(bool value)
		{
			if (activeSelf == value)
				return;
			activeSelf = value;
			if (Engine.waiting != null)
				return;
			Debug.Log(name + (value ? " shown" : " hidden"));
			foreach (var component in components.ToArray())
			{
				if (value)
					Engine.Enable(component);
				else if (component.awoken)
					Engine.Send(component, "OnDisable");
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)Attach(Activator.CreateInstance<T>());
		}

		internal Component Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			if (Engine.waiting != null)
				Engine.waiting.Add(component);
			else if (activeSelf)
				Engine.Enable(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			return components.Find(type.IsInstanceOfType);
		}

		internal override void Kill()
		{
			foreach (var component in components.ToArray())
				component.Kill();
			Engine.objects.Remove(this);
			destroyed = true;
		}
	}

	public class Component : Object
	{
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		internal Component Copy()
		{
			var copy = (Component)MemberwiseClone();
			copy.awoken = copy.started = false;
			return copy;
		}

		internal override void Kill()
		{
			if (awoken && gameObject.activeSelf)
				Engine.Send(this, "OnDisable");
			if (awoken)
				Engine.Send(this, "OnDestroy");
			gameObject.components.Remove(this);
			destroyed = true;
		}
	}

	public class MonoBehaviour : Component
	{
	}

	public class Transform : Component
	{
		public Vector3 localPosition;

		public Transform parent;
	}

	/// <summary>
	/// The host's side of the stand-in, with no public Unity form: the frame step. The scene list
	/// is SceneManager.AddScene.
	/// </summary>
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(Object obj, float time)> destroys = new List<(Object obj, float time)>();

		/// <summary>
		/// Not null while a scene is built: its behaviours wake once the whole scene exists.
		/// </summary>
		internal static List<Component> waiting;

		/// <summary>
		/// Advances time by seconds × timeScale, calls Start once before a behaviour's first
		/// Update, then Update, then carries out the destroys that are due.
		/// </summary>
		public static void Frame(float seconds)
		{
			SceneManagement.SceneManager.LoadPending();
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.unscaledTime += seconds;
			foreach (var behaviour in Behaviours())
			{
				if (!behaviour.started && !behaviour.destroyed)
				{
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			}
			foreach (var behaviour in Behaviours())
			{
				if (behaviour.started && !behaviour.destroyed && behaviour.gameObject.activeSelf)
					Send(behaviour, "Update");
			}
			foreach (var due in destroys.FindAll(d => d.time <= Time.time))
			{
				destroys.Remove(due);
				Object.Destroy(due.obj);
			}
		}

		static List<Component> Behaviours()
		{
			var list = new List<Component>();
			foreach (var go in objects.ToArray())
			{
				if (go.activeSelf)
					list.AddRange(go.components.FindAll(c => c.awoken));
			}
			return list;
		}

		internal static void Build(Action build)
		{
			waiting = new List<Component>();
			build();
			var woken = waiting;
			waiting = null;
			foreach (var component in woken)
			{
				if (component.gameObject.activeSelf && !component.destroyed)
					Enable(component);
			}
		}

		internal static void Enable(Component component)
		{
			if (!component.awoken)
			{
				component.awoken = true;
				Send(component, "Awake");
			}
			Send(component, "OnEnable");
		}

		/// <summary>
		/// Sends a message to a behaviour; like Unity, it may be private.
		/// </summary>
		internal static void Send(Component component, string message)
		{
			if (!(component is MonoBehaviour))
				return;
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (var type = component.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
			{
				var method = type.GetMethod(message, flags, null, Type.EmptyTypes, null);
				if (method != null)
				{
					method.Invoke(component, null);
					return;
				}
			}
		}
	}
}
