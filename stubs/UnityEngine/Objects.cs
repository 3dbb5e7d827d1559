// Stand-in for Unity's object model: objects, components, behaviours and transforms, as the game calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;
		internal float destroyAt = float.MaxValue;

		static bool Gone(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static implicit operator bool(Object o) => !Gone(o);
		public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : !Gone(b) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);

		/// <summary>An active copy of a GameObject, its components and children, at the given place.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be copied, and the copy is always active and keeps the
			// original's name. Unity also copies a component given alone, keeps the original's
			// active state and adds "(Clone)" to the name.
			GameObject copy = GameObject.Copy((GameObject)original, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
		/// <summary>The object goes at the end of the frame once the seconds have passed.</summary>
		public static void Destroy(Object obj, float seconds = 0) => obj.destroyAt = MathF.Min(obj.destroyAt, Time.time + seconds);
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public Camera camera => gameObject.camera;
		public AudioSource audio => GetComponent<AudioSource>();
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		/// <summary>The first T on this object or below it, among active objects.</summary>
		public T GetComponentInChildren<T>() where T : Component
		{
			T found = gameObject.activeInHierarchy ? GetComponent<T>() : null;
			for (int i = 0; found == null && i < transform.children.Count; i++)
				found = transform.children[i].GetComponentInChildren<T>();
			return found;
		}
		internal Component Clone()
		{
			// Fields are copied shallowly, so a copied script's references into its original's own
			// hierarchy still point at the original. Unity remaps such references to the copies.
			Component c = (Component)MemberwiseClone();
			if (c is Transform t)
			{
				t.children = new List<Transform>();
				t.parentTransform = null;
			}
			return c;
		}
		/// <summary>Calls a method of the target by name, private ones included; false where it has none.</summary>
		internal static bool Call(object target, string method, params object[] args)
		{
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return false;
			object result = m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
			if (result is IEnumerator routine)
				((MonoBehaviour)target).StartCoroutine(routine);
			return true;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke(string method, float delay) => Application.Run(this, Later(method, delay, -1), method);
		public void InvokeRepeating(string method, float delay, float interval) => Application.Run(this, Later(method, delay, interval), method);
		public void CancelInvoke(string method) => Application.Cancel(this, method);
		IEnumerator Later(string method, float delay, float interval)
		{
			yield return new WaitForSeconds(delay);
			while (true)
			{
				Call(this, method);
				if (interval < 0)
					yield break;
				yield return new WaitForSeconds(interval);
			}
		}
		/// <summary>Runs the routine to its first yield now; the frame loop resumes it.</summary>
		public void StartCoroutine(IEnumerator routine) => Application.Run(this, routine);
		public void StartCoroutine(string method) => Call(this, method);
		public static void print(object message) => Debug.Log(message);
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		internal readonly List<Component> components = new List<Component>();

		/// <summary>Joins the current scene.</summary>
		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Application.objects.Add(this);
		}
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			// Only a switch to active calls anything here. Unity also calls OnDisable on the
			// scripts when an object goes inactive.
			if (!was && activeInHierarchy)
				Application.Enable(this);
		}
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Camera camera => GetComponent<Camera>();
		public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);
		public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();
		public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());
		Component Attach(Component c)
		{
			c.gameObject = this;
			if (c is Transform t)
			{
				components.Remove(transform);
				transform = t;
			}
			components.Add(c);
			return c;
		}
		internal static GameObject Copy(GameObject original, Transform parent)
		{
			GameObject g = new GameObject(original.name) { tag = original.tag };
			g.components.Clear();
			foreach (Component c in original.components)
				g.Attach(c.Clone());
			g.transform.parent = parent;
			foreach (Transform child in original.transform.children.ToArray())
				Copy(child.gameObject, g.transform);
			return g;
		}
		public void SendMessage(string method, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				received |= c is MonoBehaviour && Component.Call(c, method, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + method + " has no receiver");
		}
		public static GameObject FindGameObjectWithTag(string tag) => Application.objects.Find(g => g.tag == tag && g.activeInHierarchy);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Application.objects.FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray();
	}

	/// <summary>Position and rotation relative to the parent; no scale.</summary>
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		/// <summary>Setting it keeps the local position and rotation.</summary>
		public Transform parent
		{
			get => parentTransform;
			// Unlike Unity, whose parent setter keeps the world position.
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}
		public Transform root => parent == null ? this : parent.root;
		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}
		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}
		public Vector3 localEulerAngles { set => localRotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;
		public void LookAt(Vector3 target) => rotation = Quaternion.LookRotation(target - position);
	}

	public class RectTransform : Transform
	{
		public Vector3 localScale = Vector3.one;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
}
