// Stand-in for the Unity engine (UnityEngine): Object, GameObject and the component model.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		internal bool keepOnLoad;
		private string objectName = string.Empty;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return o != null; }

		/// <summary>
		/// Compares references only, so a destroyed object does not equal null here, unlike Unity's
		/// Equals, which treats it as null just as == does.
		/// </summary>
		public override bool Equals(object other) { return ReferenceEquals(this, other); }

		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

		public static void Destroy(Object obj, float t = 0f) { Host.Destroy(obj, t); }

		/// <summary>
		/// Only sets a flag that no code here reads, so Host.Reset destroys such objects too; Unity
		/// moves a root object to a scene that survives scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { target.keepOnLoad = true; }

		/// <summary>
		/// Deep copy of a GameObject's hierarchy and components. References that point inside the
		/// copied hierarchy point at the copies; each copy gets its own events.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			var map = new Dictionary<Object, Object>();
			// The root copy keeps the original's name, while Unity adds "(Clone)" to it.
			GameObject copy = GameObject.CloneTree(source, null, map);
			GameObject.CopyFields(map);
			Host.Activate(copy);
			return (T)map[original];
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		private bool active = true;

		public Transform transform { get; private set; }
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			transform.gameObject = this;
			this.components.Add(transform);
			Host.objects.Add(this);
			foreach (Type type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
				AddComponent(type);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Host.Activate(this);
		}

		public T GetComponent<T>()
		{
			return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour behaviour)
			{
				Host.Register(behaviour);
				Host.Sync(behaviour);
			}
			return component;
		}

		/// <summary>Finds an active GameObject by name.</summary>
		public static GameObject Find(string name)
		{
			// Matches the whole name only; Unity's Find also takes a path such as "Parent/Child".
			return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		internal static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name) { active = source.active, tag = source.tag };
			if (source.transform is RectTransform)
			{
				copy.components.Clear();
				copy.transform = new RectTransform { gameObject = copy };
				copy.components.Add(copy.transform);
			}
			map[source] = copy;
			map[source.transform] = copy.transform;
			if (parent != null) copy.transform.SetParent(parent, false);
			foreach (Component component in source.components.Where(c => !(c is Transform) && !c.destroyed))
			{
				var clone = (Component)Activator.CreateInstance(component.GetType());
				clone.gameObject = copy;
				copy.components.Add(clone);
				map[component] = clone;
			}
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		internal static void CopyFields(Dictionary<Object, Object> map)
		{
			foreach (var pair in map.Where(p => p.Key is Component).ToList())
			{
				for (Type type = pair.Key.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
				{
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (field.DeclaringType == typeof(Transform) && field.Name == "children") continue;
						if (field.DeclaringType == typeof(Transform) && field.Name == "parentTransform") continue;
						object value = field.GetValue(pair.Key);
						if (value is Object reference && map.TryGetValue(reference, out Object mapped)) value = mapped;
						else if (value is Events.UnityEventBase) value = Activator.CreateInstance(value.GetType());
						else if (value is System.Collections.ICollection && !(value is Array)) value = Activator.CreateInstance(value.GetType(), value);
						field.SetValue(pair.Value, value);
					}
				}
				if (pair.Key is Behaviour b) ((Behaviour)pair.Value).enabled = b.enabled;
				if (pair.Value is MonoBehaviour behaviour) Host.Register(behaviour);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		private bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set { isEnabled = value; if (this is MonoBehaviour m) Host.Sync(m); }
		}

		public bool isActiveAndEnabled { get { return isEnabled && !destroyed && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, enableCalled, started;

		/// <summary>Calls the named method after the delay, in seconds of engine time.</summary>
		public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time); }

		public void CancelInvoke(string methodName) { Host.CancelInvoke(this, methodName); }

		public void CancelInvoke() { Host.CancelInvoke(this, null); }

		public Coroutine StartCoroutine(System.Collections.IEnumerator routine) { return Host.StartCoroutine(this, routine); }

		public void StopAllCoroutines() { Host.StopCoroutines(this); }
	}
}
