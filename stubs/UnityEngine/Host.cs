// Stand-in for the Unity engine (UnityEngine): the player loop that a host drives. Host.RunFrame
// and Host.Reset are calls of this stand-in only; the engine makes them itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		private static readonly List<Tuple<Object, double>> pendingDestroys = new List<Tuple<Object, double>>();
		private static readonly List<Invocation> invocations = new List<Invocation>();
		private static readonly List<Routine> routines = new List<Routine>();
		private static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();

		/// <summary>Engine time in seconds, kept in double so that many small frames add up exactly.</summary>
		internal static double now;

		private class Invocation { public MonoBehaviour owner; public string method; public double due; }

		private class Routine { public MonoBehaviour owner; public IEnumerator body; public double resumeTime; public int resumeFrame; }

		/// <summary>
		/// Runs one frame: advances time, then Start for behaviours not yet started, Update, due
		/// Invokes, coroutines and MovementEffects coroutines, then pending destroys.
		/// </summary>
		public static void RunFrame(float deltaTime = 1f / 30f)
		{
			ProcessDestroys();
			now += deltaTime;
			Time.deltaTime = deltaTime;
			Time.frameCount++;
			foreach (MonoBehaviour b in behaviours.ToList().Where(b => b.isActiveAndEnabled && !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach (MonoBehaviour b in behaviours.ToList().Where(b => b.isActiveAndEnabled && b.started))
				Call(b, "Update");
			foreach (Invocation call in invocations.Where(i => i.due <= now + 1e-6).OrderBy(i => i.due).ToList())
			{
				invocations.Remove(call);
				if (!call.owner.destroyed) Call(call.owner, call.method);
			}
			foreach (Routine routine in routines.ToList().Where(IsDue))
				Step(routine);
			MovementEffects.Timing.Step();
			ProcessDestroys();
		}

		/// <summary>Destroys every object at once and sets time, PlayerPrefs and the screen back.</summary>
		public static void Reset()
		{
			foreach (GameObject root in objects.Where(o => o.transform.parent == null).ToList())
				DestroyNow(root);
			objects.Clear();
			behaviours.Clear();
			pendingDestroys.Clear();
			invocations.Clear();
			routines.Clear();
			MovementEffects.Timing.KillAll();
			now = 0;
			Time.frameCount = 0;
			PlayerPrefs.DeleteAll();
			Screen.width = 1920;
			Screen.height = 1080;
		}

		internal static bool IsDue(double resumeTime, int resumeFrame)
		{
			return Time.frameCount >= resumeFrame && now + 1e-6 >= resumeTime;
		}

		internal static void Register(MonoBehaviour behaviour) { behaviours.Add(behaviour); }

		/// <summary>Brings a behaviour's Awake, OnEnable and OnDisable in line with its object's state.</summary>
		internal static void Sync(MonoBehaviour b)
		{
			if (b.destroyed || !behaviours.Contains(b)) return;
			bool active = b.gameObject.activeInHierarchy;
			if (active && !b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			bool on = active && b.enabled && !b.destroyed;
			if (on && !b.enableCalled)
			{
				b.enableCalled = true;
				Call(b, "OnEnable");
			}
			else if (!on && b.enableCalled)
			{
				b.enableCalled = false;
				Call(b, "OnDisable");
			}
			if (!active) StopCoroutines(b);
		}

		internal static void Activate(GameObject go)
		{
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
				Sync(b);
			foreach (Transform child in go.transform.children.ToList())
				Activate(child.gameObject);
		}

		internal static void Destroy(Object obj, float delay)
		{
			if (obj is null) return;
			pendingDestroys.Add(Tuple.Create(obj, now + delay));
		}

		private static void ProcessDestroys()
		{
			foreach (var pending in pendingDestroys.Where(p => p.Item2 <= now + 1e-6).ToList())
			{
				pendingDestroys.Remove(pending);
				// A Transform passed to Destroy is dropped without a message, while Unity logs an
				// error that a transform can't be destroyed.
				if (pending.Item1 is GameObject go) DestroyNow(go);
				else if (pending.Item1 is Component c && !(c is Transform)) DestroyComponent(c);
			}
		}

		private static void DestroyNow(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Transform child in go.transform.children.ToList())
				DestroyNow(child.gameObject);
			foreach (Component c in go.components.Where(c => !(c is Transform)).ToList())
				DestroyComponent(c);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			go.transform.destroyed = true;
			go.destroyed = true;
			objects.Remove(go);
		}

		private static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			if (c is MonoBehaviour b)
			{
				if (b.enableCalled) Call(b, "OnDisable");
				if (b.awoken) Call(b, "OnDestroy");
				behaviours.Remove(b);
				CancelInvoke(b, null);
				StopCoroutines(b);
			}
			c.destroyed = true;
			c.gameObject.components.Remove(c);
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
		{
			invocations.Add(new Invocation { owner = owner, method = method, due = now + delay });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			invocations.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var routine = new Routine { owner = owner, body = body };
			routines.Add(routine);
			Step(routine);
			return new Coroutine();
		}

		internal static void StopCoroutines(MonoBehaviour owner) { routines.RemoveAll(r => r.owner == owner); }

		private static bool IsDue(Routine routine) { return routines.Contains(routine) && IsDue(routine.resumeTime, routine.resumeFrame); }

		private static void Step(Routine routine)
		{
			bool more;
			try { more = routine.body.MoveNext(); }
			catch (Exception e) { Debug.LogError(e); more = false; }
			if (!more)
			{
				routines.Remove(routine);
				return;
			}
			// Any other yielded value, such as a nested IEnumerator, a Coroutine or
			// WaitForEndOfFrame, only waits one frame here, while Unity runs a yielded IEnumerator
			// as a nested coroutine and waits for a yielded Coroutine to finish.
			var wait = routine.body.Current as WaitForSeconds;
			routine.resumeTime = wait == null ? 0 : now + wait.seconds;
			routine.resumeFrame = wait == null ? Time.frameCount + 1 : 0;
		}

		private static void Call(MonoBehaviour b, string name)
		{
			var key = Tuple.Create(b.GetType(), name);
			if (!methods.TryGetValue(key, out MethodInfo method))
			{
				for (Type t = b.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[key] = method;
			}
			if (method == null) return;
			try
			{
				if (method.Invoke(b, null) is IEnumerator routine) StartCoroutine(b, routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
		}
	}
}
