// Stand-in for Unity's UnityEngine.Object, GameObject, Component, Transform and MonoBehaviour.
// A destroyed object equals null, as in Unity.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		internal virtual bool Alive
		{
			get { return !destroyed; }
		}

		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && o.Alive;
		}

		public static bool operator ==(Object a, Object b)
		{
			if (!a || !b)
			{
				return !a && !b;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return this == other as Object;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static void Destroy(Object o)
		{
			GameObject gameObject = o as GameObject;
			if (gameObject)
			{
				foreach (Transform child in gameObject.transform.children.ToArray())
				{
					Destroy(child.gameObject);
				}
				Engine.objects.Remove(gameObject);
				foreach (Component c in gameObject.components)
				{
					Engine.components.Remove(c);
				}
			}
			else if (o is Component)
			{
				((Component)o).gameObject.components.Remove((Component)o);
				Engine.components.Remove((Component)o);
			}
			// Destruction takes effect at once here, unlike Unity, which destroys the object after
			// the current Update loop.
			o.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object o)
		{
			// Any object can be marked here, while Unity honours DontDestroyOnLoad only for root
			// GameObjects.
			GameObject gameObject = o is Component ? ((Component)o).gameObject : (GameObject)o;
			gameObject.keptOnLoad = true;
		}

		// Prefabs here are blank objects: the copy keeps name, tag and active state.
		public static Object Instantiate(Object original)
		{
			GameObject prefab = (GameObject)original;
			GameObject copy = new GameObject(prefab.name + "(Clone)");
			copy.tag = prefab.tag;
			copy.active = prefab.active;
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool keptOnLoad;
		public string tag = "Untagged";
		public bool active = true;
		public Transform transform;

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			if (inScene)
			{
				Engine.objects.Add(this);
			}
			transform = AddComponent<Transform>();
		}

		internal bool KeptOnLoad()
		{
			return keptOnLoad || (transform.parent && transform.parent.gameObject.KeptOnLoad());
		}

		// Awake comes with the next Engine.Frame, once the host has set the fields.
		public T AddComponent<T>() where T : Component, new()
		{
			// Unlike Unity, which calls Awake inside AddComponent on an active object, this stub
			// only registers the component.
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			Engine.components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T)
				{
					return (T)(object)c;
				}
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			Collect(found);
			return found.ToArray();
		}

		void Collect<T>(List<T> found)
		{
			foreach (Component c in components)
			{
				if (c is T)
				{
					found.Add((T)(object)c);
				}
			}
			foreach (Transform child in transform.children)
			{
				child.gameObject.Collect(found);
			}
		}

		public static GameObject Find(string name)
		{
			// Only an exact name match counts here, whereas Unity's Find also accepts a hierarchy
			// path separated by '/'.
			return Engine.objects.Find(o => o.active && o.name == name);
		}

		public static GameObject FindWithTag(string tag)
		{
			return Engine.objects.Find(o => o.active && o.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.FindAll(o => o.active && o.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		internal override bool Alive
		{
			get { return !destroyed && gameObject; }
		}

		public Transform transform
		{
			get { return gameObject.transform; }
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

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		Transform _parent;
		public Vector3 position;
		public Vector3 eulerAngles;

		public Transform parent
		{
			get { return _parent; }
			set
			{
				if (_parent)
				{
					_parent.children.Remove(this);
				}
				_parent = value;
				if (_parent)
				{
					_parent.children.Add(this);
				}
			}
		}

		public void Rotate(Vector3 angles)
		{
			eulerAngles = new Vector3(eulerAngles.x + angles.x, eulerAngles.y + angles.y, eulerAngles.z + angles.z);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awake;
		internal bool started;

		// Runs to the first yield now; the rest after its WaitForSeconds, in Engine.Frame.
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine);
		}
	}
}
