// Stand-in for the Unity engine's object model: objects, game objects, components, transforms and the MonoBehaviour life cycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool mDestroyed;

		public string name { get; set; }

		/// <summary>Destroys at the end of the frame, as Unity does.</summary>
		public static void Destroy(Object obj)
		{
			if (obj != null)
			{
				EngineLoop.QueueDestroy(obj);
			}
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in GameObject.sAll)
			{
				T found = go.GetComponent<T>();
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			// Inactive objects are searched too in this stub, while Unity's FindObjectsOfType
			// leaves them out.
			foreach (GameObject go in GameObject.sAll)
			{
				T c = go.GetComponent<T>();
				if (c != null)
				{
					found.Add(c);
				}
			}
			return found.ToArray();
		}

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.mDestroyed;
			bool bNull = ReferenceEquals(b, null) || b.mDestroyed;
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> sAll = new List<GameObject>();
		internal List<Component> mComponents = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			sAll.Add(this);
			AddComponent<Transform>();
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public Transform transform
		{
			get { return (Transform)mComponents[0]; }
		}

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			// Only the flag changes here. Unity also calls OnEnable or OnDisable on the object's
			// behaviours.
			activeSelf = value;
		}

		/// <summary>The first active object of that name, as Unity's Find.</summary>
		public static GameObject Find(string name)
		{
			return sAll.Find(go => go.name == name && go.activeInHierarchy);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in mComponents)
			{
				if (c is T found && !c.mDestroyed)
				{
					return found;
				}
			}
			return default(T);
		}

		public T GetComponentInChildren<T>()
		{
			T found = GetComponent<T>();
			for (int i = 0; found == null && i < transform.childCount; i++)
			{
				found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
			}
			return found;
		}

		public T AddComponent<T>() where T : Component
		{
			T c = (T)Activator.CreateInstance(typeof(T), true);
			c.gameObject = this;
			c.name = name;
			mComponents.Add(c);
			if (c is MonoBehaviour mb)
			{
				EngineLoop.sBehaviours.Add(mb);
				mb.Call("Awake");
			}
			return c;
		}

		/// <summary>Calls the named method on every behaviour of this object that has it.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			// A method that no behaviour has is silently skipped here. Unity's SendMessage reports
			// an error by default when there is no receiver.
			foreach (Component c in mComponents.ToArray())
			{
				if (c is MonoBehaviour mb)
				{
					mb.Call(methodName, value);
				}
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

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public void SendMessage(string methodName, object value = null)
		{
			gameObject.SendMessage(methodName, value);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class Camera : Behaviour
	{
		/// <summary>The scene's camera.</summary>
		public static Camera main
		{
			// Any camera is returned here. Unity's Camera.main returns the first enabled camera
			// tagged MainCamera.
			get { return FindObjectOfType<Camera>(); }
		}
	}

	public class Transform : Component
	{
		private Transform mParent;
		private List<Transform> mChildren = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion localRotation { get; set; } = Quaternion.identity;

		public Transform parent
		{
			get { return mParent; }
			set
			{
				if (mParent != null)
				{
					mParent.mChildren.Remove(this);
				}
				mParent = value;
				if (value != null)
				{
					value.mChildren.Add(this);
				}
			}
		}

		public int childCount
		{
			get { return mChildren.Count; }
		}

		public Transform GetChild(int index)
		{
			return mChildren[index];
		}

		public Transform Find(string childName)
		{
			// Only a direct child's name matches here. Unity's Transform.Find also accepts a path
			// such as "a/b".
			return mChildren.Find(t => t.gameObject.name == childName);
		}
	}

	/// <summary>Handle of a running coroutine; yielding it waits until it ends.</summary>
	public class Coroutine
	{
		internal Stack<IEnumerator> mStack = new Stack<IEnumerator>();
		internal object mWait;
		internal bool mDone;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool mStarted;
		internal List<Coroutine> mCoroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine();
			co.mStack.Push(routine);
			mCoroutines.Add(co);
			EngineLoop.Advance(co);
			return co;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine co in mCoroutines)
			{
				co.mDone = true;
			}
			mCoroutines.Clear();
		}

		/// <summary>Calls the most derived method of that name with no argument or with the one given.</summary>
		internal void Call(string methodName, object value = null)
		{
			for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != methodName || m.GetParameters().Length > 1)
					{
						continue;
					}
					try
					{
						object result = m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value });
						if (result is IEnumerator routine)
						{
							StartCoroutine(routine);
						}
					}
					catch (TargetInvocationException e)
					{
						// As in Unity, an exception in a message is logged and the frame goes on.
						Debug.LogError(e.InnerException);
					}
					return;
				}
			}
		}
	}
}
