// Stands in for the Unity engine: objects, game objects and components, with no renderer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static implicit operator bool(Object obj)
		{
			return obj != null && !obj.destroyed;
		}

		public static void Destroy(Object obj)
		{
			if (!obj)
			{
				return;
			}
			// Marks the object destroyed and detaches it within this call, so it reads as false
			// and leaves its parent's and Host's lists at once; Unity instead delays the actual
			// destruction until after the current Update loop.
			obj.destroyed = true;
			GameObject gameObj = obj as GameObject;
			if (gameObj != null)
			{
				foreach (Transform child in gameObj.transform.children.ToArray())
				{
					Destroy(child.gameObject);
				}
				foreach (Component component in gameObj.components.ToArray())
				{
					Destroy(component);
				}
				gameObj.transform.parent = null;
				Host.objects.Remove(gameObj);
				return;
			}
			Component comp = (Component)obj;
			comp.gameObject.components.Remove(comp);
			if (comp is MonoBehaviour)
			{
				((MonoBehaviour)comp).StopAllCoroutines();
			}
		}

		// Copies a game object's name and places the copy; its components are not copied.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject gameObj = target as GameObject ?? ((Component)target).gameObject;
			gameObj.kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Host.objects.Add(this);
		}

		public Transform transform { get; private set; }

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (!value)
			{
				foreach (MonoBehaviour behaviour in Collect<MonoBehaviour>(true))
				{
					behaviour.StopAllCoroutines();
				}
			}
			active = value;
		}

		public static GameObject Find(string name)
		{
			// Compares the whole name only; Unity's Find treats a name containing '/' as a path
			// through the hierarchy, which this stub does not.
			return Host.objects.Find(o => o.name == name && o.activeInHierarchy);
		}

		public T GetComponent<T>()
		{
			foreach (Component component in components)
			{
				if (component is T)
				{
					return (T)(object)component;
				}
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return Collect<T>(false).ToArray();
		}

		internal List<T> Own<T>()
		{
			return components.FindAll(c => c is T).ConvertAll(c => (T)(object)c);
		}

		List<T> Collect<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			if (includeInactive || activeInHierarchy)
			{
				found.AddRange(Own<T>());
				foreach (Transform child in transform.children)
				{
					found.AddRange(child.gameObject.Collect<T>(includeInactive));
				}
			}
			return found;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			// Awake runs here even when the game object is inactive, unlike Unity, which holds
			// Awake back until an inactive game object is activated.
			if (component is MonoBehaviour)
			{
				((MonoBehaviour)(object)component).Message("Awake", null);
			}
			return component;
		}

		// Calls the named method, private ones too, on each script of an active object; one that
		// returns IEnumerator starts as a coroutine.
		public void SendMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy)
			{
				return;
			}
			bool received = false;
			foreach (MonoBehaviour behaviour in Own<MonoBehaviour>())
			{
				received |= behaviour.Message(methodName, value);
			}
			if (!received)
			{
				Debug.Log("SendMessage " + methodName + " has no receiver!");
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return gameObject.GetComponentsInChildren<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;

		public bool isActiveAndEnabled
		{
			get { return enabled && !destroyed && gameObject.activeInHierarchy; }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		MethodInfo Method(string methodName)
		{
			return GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}

		internal bool Message(string methodName, object value)
		{
			MethodInfo method = Method(methodName);
			if (method == null)
			{
				return false;
			}
			object result = method.Invoke(this, method.GetParameters().Length == 0 ? null : new object[] { value });
			if (result is IEnumerator)
			{
				StartCoroutine((IEnumerator)result);
			}
			return true;
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Host.Start(new Coroutine(this, routine, null));
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return Host.Start(new Coroutine(this, (IEnumerator)Method(methodName).Invoke(this, null), methodName));
		}

		public void StopCoroutine(string methodName)
		{
			Host.Stop(c => c.owner == this && c.name == methodName);
		}

		public void StopAllCoroutines()
		{
			Host.Stop(c => c.owner == this);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		// A child's position follows its parent's position and rotation; its rotation and scale
		// are its own.
		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
				}
				position = world;
			}
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}

		public void LookAt(Transform target)
		{
			rotation = Quaternion.LookRotation(target.position - position);
		}

		public void Translate(float x, float y, float z)
		{
			position += rotation * new Vector3(x, y, z);
		}
	}
}
