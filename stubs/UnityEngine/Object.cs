// Stand-in for Unity 4's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, coroutines, SendMessage). No Unity runs here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		[NonSerialized] internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>Copies a GameObject with its children and components into the scene.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			// Only a GameObject can be copied in this stub, and any other original fails this
			// cast; Unity also accepts a component and returns the matching component of the
			// copied object.
			GameObject source = (GameObject)original;
			GameObject copy = Clone(source, null, map);
			foreach (var pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
			go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (var c in source.components)
				if (!(c is Transform)) map[c] = go.Add((Component)Activator.CreateInstance(c.GetType(), true));
			foreach (var child in source.transform.children.ToArray()) Clone(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Every field not marked NonSerialized is copied, private ones included.
					// Unity's Instantiate copies only serialized fields, so there private fields
					// without SerializeField start at their defaults.
					if (f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					object value = f.GetValue(from);
					if (value is Object o && map.TryGetValue(o, out Object mapped)) value = mapped;
					else if (value is Object[] array)
					{
						var copy = (Object[])array.Clone();
						for (int i = 0; i < copy.Length; i++) if (copy[i] is Object e && map.TryGetValue(e, out Object m)) copy[i] = m;
						value = copy;
					}
					f.SetValue(to, value);
				}
		}

		/// <summary>Takes a GameObject (with its children) or a component out at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if ((object)obj != null) Engine.doomed.Add(obj);
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (var go in Engine.scene)
				if (go.active) foreach (var c in go.components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool activeSelf = true;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		internal bool active { get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.active); } }

		/// <summary>
		/// Only the flag changes here. Unity also calls OnEnable or OnDisable on the object's
		/// scripts when its active state changes.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }
		public bool CompareTag(string t) { return tag == t; }

		public Component GetComponent(Type type)
		{
			foreach (var c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		internal T Get<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		internal Component Add(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component, new() { return (T)Add(new T()); }

		public void SendMessage(string methodName) { Engine.Send(this, methodName, null, false, true); }
		public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, value, true, true); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Engine.Send(this, methodName, value, true, options == SendMessageOptions.RequireReceiver);
		}

		public static GameObject FindWithTag(string tag)
		{
			foreach (var go in Engine.scene) if (go.active && go.tag == tag) return go;
			return null;
		}

		public Animation animation { get { return Get<Animation>(); } }
		public AudioSource audio { get { return Get<AudioSource>(); } }
		public Rigidbody rigidbody { get { return Get<Rigidbody>(); } }
	}

	public class Component : Object
	{
		[field: NonSerialized] public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public bool CompareTag(string t) { return gameObject.CompareTag(t); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject.SendMessage(methodName, value, options); }

		public Animation animation { get { return gameObject.Get<Animation>(); } }
		public AudioSource audio { get { return gameObject.Get<AudioSource>(); } }
		public Rigidbody rigidbody { get { return gameObject.Get<Rigidbody>(); } }
		public Collider collider { get { return gameObject.Get<Collider>(); } }
		public Camera camera { get { return gameObject.Get<Camera>(); } }
		public Light light { get { return gameObject.Get<Light>(); } }

		/// <summary>Called once a frame after Update, for the components that keep time.</summary>
		internal virtual void Tick(float deltaTime) { }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine(this, routine);
			Engine.coroutines.Add(co);
			co.Step();
			return co;
		}
	}

	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		object wait;
		double until;
		internal int frame;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

		internal bool ready
		{
			get
			{
				if (wait is WaitForSeconds) return Engine.time + 1e-4 >= until;
				if (wait is WWW) return ((WWW)wait).isDone;
				if (wait is Coroutine) return ((Coroutine)wait).done;
				return true;
			}
		}

		internal void Step()
		{
			frame = Engine.frame;
			try
			{
				done = !routine.MoveNext();
				wait = done ? null : routine.Current;
				if (wait is WaitForSeconds) until = Engine.time + ((WaitForSeconds)wait).seconds;
			}
			catch (Exception e)
			{
				done = true;
				Engine.Report(e);
			}
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		[NonSerialized] Transform parentTransform;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// Setting parent keeps localPosition and localRotation, so the world pose moves
				// with the new parent. Unity's parent setter instead keeps the world position and
				// rotation.
				if ((object)parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if ((object)value != null) value.children.Add(this);
			}
		}

		public Vector3 position
		{
			get { return (object)parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = (object)parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return (object)parentTransform == null ? localRotation : Quaternion.Multiply(parentTransform.rotation, localRotation); }
			set { localRotation = (object)parentTransform == null ? value : Quaternion.Multiply(Quaternion.Inverse(parentTransform.rotation), value); }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = Quaternion.Multiply(q, rotation);
		}
	}
}
