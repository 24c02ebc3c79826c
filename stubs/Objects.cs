// Stand-in of Unity: objects, components and their life cycle (Awake, OnEnable, OnDisable, messages).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object other && this == other;
		public override int GetHashCode() => base.GetHashCode();

		public static Object FindObjectOfType(Type type)
		{
			Object[] found = FindObjectsOfType(type);
			return found.Length > 0 ? found[0] : null;
		}

		// The active objects of that type: game objects or components.
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject gameObject in GameObject.all)
			{
				if (!gameObject.activeSelf)
					continue;
				if (type.IsInstanceOfType(gameObject))
					found.Add(gameObject);
				found.AddRange(gameObject.components.FindAll(type.IsInstanceOfType));
			}
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken;

		public Transform transform => gameObject.transform;

		public Component GetComponent(Type type) => gameObject.GetComponent(type);

		internal void Activate()
		{
			if (!awoken)
			{
				awoken = true;
				Call("Awake", null);
			}
			if (!(this is Behaviour behaviour) || behaviour.enabled)
				Call("OnEnable", null);
		}

		// A message: the most-derived method of that name with no or one parameter, public or not.
		internal bool Call(string methodName, object value)
		{
			for (Type type = GetType(); type != typeof(Component); type = type.BaseType)
			{
				foreach (MethodInfo method in type.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (method.Name != methodName || method.GetParameters().Length > 1)
						continue;
					try
					{
						object result = method.Invoke(this, method.GetParameters().Length == 1 ? new object[] { value } : null);
						if (result is IEnumerator routine)
							((MonoBehaviour)this).StartCoroutine(routine);
					}
					catch (TargetInvocationException e)
					{
						Debug.LogError(e.InnerException);
					}
					return true;
				}
			}
			return false;
		}
	}

	public class Transform : Component
	{
		public Transform parent;
		public Vector3 position;
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get => isEnabled;
			set
			{
				if (value == isEnabled)
					return;
				isEnabled = value;
				// This stub checks only the object's own activeSelf, unlike Unity, which sends
				// OnEnable and OnDisable only while the object is active in the hierarchy, so here
				// a parent's state has no effect.
				if (awoken && gameObject.activeSelf)
					Call(value ? "OnEnable" : "OnDisable", null);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

		public void CancelInvoke() => Engine.invokes.RemoveAll(invoke => invoke.owner == this);

		public bool IsInvoking(string methodName) => Engine.invokes.Exists(invoke => invoke.owner == this && invoke.methodName == methodName);

		/// <summary>
		/// This stub returns nothing, unlike Unity, which returns a Coroutine handle. As in Unity,
		/// the first step runs at once.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				Engine.coroutines.Add((this, routine));
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();

		public Transform transform;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			all.Add(this);
			transform = (Transform)AddComponent(typeof(Transform));
		}

		public static GameObject Find(string name) => all.Find(gameObject => gameObject.activeSelf && gameObject.name == name);

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			// This stub copies the name once, unlike Unity, where a component's name always reads
			// and writes its game object's name.
			component.name = name;
			components.Add(component);
			if (activeSelf)
				component.Activate();
			return component;
		}

		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

		public void SetActive(bool value)
		{
			if (value == activeSelf)
				return;
			activeSelf = value;
			foreach (Component component in components.ToArray())
			{
				if (value)
					component.Activate();
				else if (component is Behaviour behaviour && behaviour.enabled)
					component.Call("OnDisable", null);
			}
		}

		// Unity's default asks for a receiver: an error is logged when no component has the method.
		public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!activeSelf)
				return;
			bool received = false;
			foreach (Component component in components.ToArray())
				received |= component.Call(methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!", this);
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}
}
