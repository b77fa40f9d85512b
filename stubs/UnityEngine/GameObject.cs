// Stand-in for the Unity engine (not rebuilt): GameObjects, components and scripts, with only the members that src/ calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class GameObject
	{
		public string name;
		public string tag = "Untagged";
		public Transform transform;
		public List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy && !Engine.building)
			{
				Switch (value);
			}
		}

		internal void Switch (bool on)
		{
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour> ().ToList ())
			{
				script.Switch (on);
			}
			foreach (Transform child in transform.children.ToList ())
			{
				if (child.gameObject.activeSelf)
				{
					child.gameObject.Switch (on);
				}
			}
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof (T));
		}

		public Component AddComponent (Type type)
		{
			Component component = (Component)Activator.CreateInstance (type);
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		/// <summary>
		/// A message nobody receives throws here; Unity only logs an error.
		/// </summary>
		public void SendMessage (string methodName, object value = null)
		{
			bool received = false;
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour> ().ToList ())
			{
				received |= script.Call (methodName, value);
			}
			if (!received)
			{
				throw new MissingMethodException ("SendMessage " + methodName + " has no receiver!");
			}
		}

		/// <summary>
		/// An undefined tag gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag)
		{
			return Engine.objects.FirstOrDefault (o => o.tag == tag && o.activeInHierarchy);
		}
	}

	public class Component
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public string tag
		{
			get { return gameObject.tag; }
		}

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		const BindingFlags anyInstanceMethod = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal bool awake, started, onEnableCalled;

		internal void Switch (bool on)
		{
			if (on && !awake)
			{
				awake = true;
				Call ("Awake");
			}
			if (on != onEnableCalled && enabled)
			{
				onEnableCalled = on;
				Call (on ? "OnEnable" : "OnDisable");
			}
		}

		internal bool Call (string methodName, object value = null)
		{
			MethodInfo method = GetType ().GetMethod (methodName, anyInstanceMethod);
			if (method == null)
			{
				return false;
			}
			method.Invoke (this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters ().Length == 0 ? null : new[] { value }, null);
			return true;
		}

		public void Invoke (string methodName, float time)
		{
			StartCoroutine (CallLater (methodName, time));
		}

		IEnumerator CallLater (string methodName, float time)
		{
			yield return new WaitForSeconds (time);
			Call (methodName);
		}

		public Coroutine StartCoroutine (string methodName)
		{
			return StartCoroutine ((IEnumerator)GetType ().GetMethod (methodName, anyInstanceMethod).Invoke (this, null));
		}

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine ();
			coroutine.routine = routine;
			coroutine.owner = this;
			Engine.coroutines.Add (coroutine);
			coroutine.Step ();
			return coroutine;
		}

		public void StopCoroutine (Coroutine routine)
		{
			routine.done = true;
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 position, localEulerAngles;

		public Transform parent
		{
			get { return parentTransform; }
			// Setting a new parent here leaves the old parent's child list unchanged, and null
			// throws; Unity moves the child and lets null detach it.
			set
			{
				parentTransform = value;
				value.children.Add (this);
			}
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild (int index)
		{
			return children[index];
		}

		/// <summary>
		/// Built from localEulerAngles alone, ignoring parent rotation, whereas Unity's forward is
		/// in world space.
		/// </summary>
		public Vector3 forward
		{
			get
			{
				double x = localEulerAngles.x * Math.PI / 180, y = localEulerAngles.y * Math.PI / 180;
				return new Vector3 ((float)(Math.Sin (y) * Math.Cos (x)), (float)-Math.Sin (x), (float)(Math.Cos (y) * Math.Cos (x)));
			}
		}

		public void Rotate (Vector3 eulers)
		{
			localEulerAngles = localEulerAngles + eulers;
		}
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal float wait;
		internal bool done;

		internal void Step ()
		{
			done = done || !routine.MoveNext ();
			WaitForSeconds delay = routine.Current as WaitForSeconds;
			wait = delay == null ? 0 : delay.seconds;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}
}
