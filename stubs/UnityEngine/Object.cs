// Stand-in for the engine (UnityEngine): objects, game objects, components and the lifecycle that
// the scripts rely on. Not the engine: only what the scripts in src/ call, run by the Host class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		public string name = string.Empty;
		internal bool destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return o != null; }

		public static Object Instantiate(Object original)
		{
			return Instantiate(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Instantiate(original, (Vector3?)position, (Quaternion?)rotation);
		}

		static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original is Material material) return new Material(material);
			GameObject source = original is Component c ? c.gameObject : (GameObject)original;
			GameObject copy = Cloner.Clone(source, position, rotation);
			if (original is Component) return copy.GetComponent(original.GetType());
			return copy;
		}

		public static void Destroy(Object obj)
		{
			if (obj is object && !obj.destroyed) Host.pendingDestroys.Add(obj);
		}

		public static void DestroyObject(Object obj) { Destroy(obj); }

		public override string ToString() { return name; }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool prefab;
		readonly Transform ownTransform;

		public GameObject(string name)
		{
			this.name = name;
			ownTransform = new Transform();
			ownTransform.owner = this;
			components.Add(ownTransform);
			Host.objects.Add(this);
		}

		public Transform transform { get { return ownTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !active) return false;
				Transform parent = ownTransform.parent;
				return parent == null || parent.gameObject.activeInHierarchy;
			}
		}

		/// <summary>In the scene: not destroyed and not part of a prefab.</summary>
		internal bool InScene
		{
			get
			{
				if (destroyed) return false;
				Transform root = ownTransform;
				while (root.parent != null) root = root.parent;
				return !root.gameObject.prefab;
			}
		}

		internal bool Live { get { return InScene && activeInHierarchy; } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			List<GameObject> before = Hierarchy().Where(g => g.Live).ToList();
			active = value;
			foreach (GameObject g in Hierarchy())
			{
				bool was = before.Contains(g);
				if (was && !g.Live) Lifecycle.Deactivated(g);
				else if (!was && g.Live) Lifecycle.Activated(g);
			}
		}

		internal IEnumerable<GameObject> Hierarchy()
		{
			yield return this;
			foreach (Transform child in ownTransform.children.ToList())
				foreach (GameObject g in child.gameObject.Hierarchy()) yield return g;
		}

		public bool CompareTag(string value) { return tag == value; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes<RequireComponent>(true))
				if (GetComponent(required.type) == null) AddComponent(required.type);
			Component component = (Component)Activator.CreateInstance(type, true);
			component.owner = this;
			Serialization.FillDefaults(component);
			components.Add(component);
			Host.components.Add(component);
			if (Live && !Host.loading) Lifecycle.Wake(component);
			return component;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
		}

		public Component GetComponent(string type)
		{
			return components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed);
		}

		/// <summary>
		/// Send options are ignored in this stub, so a message with no receiver is dropped
		/// silently. For the default RequireReceiver option, Unity logs an error that the message
		/// has no receiver.
		/// </summary>
		public void SendMessage(string methodName) { Messages.Send(this, methodName, null, false); }

		public void SendMessage(string methodName, object value) { Messages.Send(this, methodName, value, true); }

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName); }

		public void SendMessage(string methodName, object value, SendMessageOptions options) { SendMessage(methodName, value); }

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that was never defined gives an empty array in this stub (and null from
			// FindGameObjectWithTag), unlike Unity, which throws because the tag is not defined.
			return Host.objects.Where(g => g.tag == tag && g.Live).ToArray();
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Light light { get { return GetComponent<Light>(); } }
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }

		public string tag
		{
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		public new string name
		{
			get { return owner.name; }
			set { owner.name = value; }
		}

		public bool CompareTag(string value) { return owner.tag == value; }
		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public Component GetComponent(string type) { return owner.GetComponent(type); }
		public void SendMessage(string methodName) { owner.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { owner.SendMessage(methodName); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value); }

		public AudioSource audio { get { return owner.audio; } }
		public GUIText guiText { get { return owner.guiText; } }
		public GUITexture guiTexture { get { return owner.guiTexture; } }
		public Renderer renderer { get { return owner.renderer; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public Collider collider { get { return owner.collider; } }
		public Light light { get { return owner.light; } }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		[NonSerialized] internal bool awoken, onEnableCalled, started;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (awoken && owner.Live)
				{
					if (value) Lifecycle.Enable(this);
					else Lifecycle.Disable(this);
				}
			}
		}

		internal bool Running { get { return isEnabled && !destroyed && owner.Live; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Coroutines.Start(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo method = Messages.Find(GetType(), methodName, 0);
			// If the type has no parameterless method of that name, Find returns null and this
			// line throws NullReferenceException, whereas Unity logs that the coroutine couldn't
			// be started and goes on.
			return Coroutines.Start(this, (IEnumerator)method.Invoke(this, null), methodName);
		}

		public void StopCoroutine(string methodName) { Coroutines.Stop(this, methodName); }
	}

	/// <summary>The lifecycle calls, found by reflection on any access level.</summary>
	internal static class Lifecycle
	{
		internal static void Call(Component c, string method)
		{
			MethodInfo m = Messages.Find(c.GetType(), method, 0);
			if (m != null) Messages.Invoke(c, m, null);
		}

		/// <summary>Awake, then OnEnable, once the component first becomes active.</summary>
		internal static void Wake(Component c)
		{
			if (!(c is Behaviour b)) return;
			if (b.awoken) return;
			b.awoken = true;
			Call(b, "Awake");
			if (b.enabled && b.owner.Live && !b.destroyed) Enable(b);
		}

		internal static void Enable(Behaviour b)
		{
			if (b.onEnableCalled) return;
			b.onEnableCalled = true;
			Call(b, "OnEnable");
		}

		internal static void Disable(Behaviour b)
		{
			if (!b.onEnableCalled) return;
			b.onEnableCalled = false;
			Call(b, "OnDisable");
		}

		internal static void Activated(GameObject g)
		{
			foreach (Component c in g.components.ToList())
			{
				if (!(c is Behaviour b) || !g.Live) continue;
				if (!b.awoken) Wake(b);
				else if (b.enabled) Enable(b);
			}
		}

		internal static void Deactivated(GameObject g)
		{
			Coroutines.StopAll(g);
			foreach (Component c in g.components.ToList())
				if (c is Behaviour b) Disable(b);
		}
	}

	/// <summary>SendMessage: the named method on every component of an active object.</summary>
	internal static class Messages
	{
		static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

		/// <summary>The method of that name taking <paramref name="parameters"/> arguments (-1: any).</summary>
		internal static MethodInfo Find(Type type, string name, int parameters)
		{
			var key = (type, name, parameters);
			if (cache.TryGetValue(key, out MethodInfo found)) return found;
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(flags).FirstOrDefault(m => m.Name == name
					&& (parameters < 0 ? m.GetParameters().Length <= 1 : m.GetParameters().Length == parameters));
			cache[key] = found;
			return found;
		}

		internal static void Invoke(Component c, MethodInfo m, object[] args)
		{
			object result;
			try
			{
				result = m.Invoke(c, args);
			}
			catch (TargetInvocationException e)
			{
				// A script's exception reaches the caller here with its original stack trace,
				// which also stops the remaining components in Send or Activated. Unity logs an
				// exception thrown from a script callback and carries on.
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
			if (result is IEnumerator routine && c is MonoBehaviour mb) Coroutines.Start(mb, routine, null);
		}

		internal static void Send(GameObject g, string name, object value, bool hasValue)
		{
			if (!g.Live) return;
			foreach (Component c in g.components.ToList())
			{
				if (c.destroyed || !(c is MonoBehaviour)) continue;
				MethodInfo m = Find(c.GetType(), name, hasValue ? 1 : 0) ?? Find(c.GetType(), name, -1);
				if (m == null) continue;
				object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
				Invoke(c, m, args);
			}
		}
	}

	/// <summary>Fills the null fields that the engine's serializer would create (serializable classes, styles).</summary>
	internal static class Serialization
	{
		internal static bool Serialized(FieldInfo f)
		{
			return !f.IsStatic && !f.IsNotSerialized && !f.IsInitOnly
				&& (f.IsPublic || f.IsDefined(typeof(SerializeField)));
		}

		internal static bool IsSerializableClass(Type t)
		{
			return t.IsClass && !typeof(Object).IsAssignableFrom(t) && t != typeof(string)
				&& !t.IsArray && t.IsSerializable && !typeof(IEnumerable).IsAssignableFrom(t);
		}

		internal static IEnumerable<FieldInfo> Fields(Type type)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(flags)) yield return f;
		}

		internal static void FillDefaults(object obj)
		{
			if (!(obj is MonoBehaviour) && obj is Object) return;
			foreach (FieldInfo f in Fields(obj.GetType()))
			{
				if (!Serialized(f) || !IsSerializableClass(f.FieldType)) continue;
				object value = f.GetValue(obj);
				if (value == null)
				{
					value = Activator.CreateInstance(f.FieldType, true);
					f.SetValue(obj, value);
				}
				FillDefaults(value);
			}
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	/// <summary>Instantiate: copies a hierarchy with its components into the scene.</summary>
	internal static class Cloner
	{
		internal static GameObject Clone(GameObject source, Vector3? position, Quaternion? rotation)
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyObject(source, null, map);
			copy.name = source.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			foreach (KeyValuePair<Object, Object> pair in map.ToList())
				if (pair.Value is Component c && !(c is Transform)) CopyFields(pair.Key, c, map);
			foreach (GameObject g in copy.Hierarchy().ToList())
				if (g.Live && !Host.loading)
					foreach (Component c in g.components.ToList()) Lifecycle.Wake(c);
			return copy;
		}

		static GameObject CopyObject(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag };
			copy.active = source.active;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.SetParentLocal(parent, source.transform.localPosition, source.transform.localRotation);
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component clone = (Component)Activator.CreateInstance(c.GetType(), true);
				clone.owner = copy;
				copy.components.Add(clone);
				Host.components.Add(clone);
				map[c] = clone;
			}
			foreach (Transform child in source.transform.children)
				CopyObject(child.gameObject, copy.transform, map);
			return copy;
		}

		static void CopyFields(Object source, Component target, Dictionary<Object, Object> map)
		{
			bool script = target is MonoBehaviour;
			foreach (FieldInfo f in Serialization.Fields(source.GetType()))
			{
				if (script ? !Serialization.Serialized(f) : f.IsNotSerialized || f.IsInitOnly) continue;
				f.SetValue(target, CopyValue(f.GetValue(source), f.FieldType, map, script));
			}
		}

		static object CopyValue(object value, Type type, Dictionary<Object, Object> map, bool deep)
		{
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (!deep || value == null) return value;
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(CopyValue(array.GetValue(i), null, map, deep), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(CopyValue(item, null, map, deep));
				return copy;
			}
			if (Serialization.IsSerializableClass(value.GetType()))
			{
				object copy = Activator.CreateInstance(value.GetType(), true);
				foreach (FieldInfo f in Serialization.Fields(value.GetType()))
					if (Serialization.Serialized(f))
						f.SetValue(copy, CopyValue(f.GetValue(value), f.FieldType, map, deep));
				return copy;
			}
			// Any other value, such as a dictionary or an instance of a class without
			// [Serializable], is kept by reference, so the clone shares it with the source. Unity
			// does not serialize such fields and leaves the clone with the value from its own
			// field initializer.
			return value;
		}
	}
}
