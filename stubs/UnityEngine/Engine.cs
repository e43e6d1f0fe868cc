// The engine stand-in's own driver (not a Unity API): the scene's objects, the lifecycle messages,
// coroutines, invokes, destroys and level loads, run frame by frame by the host or a test.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		const double Epsilon = 1e-5;
		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, double>> toDestroy = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static string pendingLevel;
		static double fixedAccumulator;

		/// <summary>Errors logged and exceptions thrown by scripts since the last Reset.</summary>
		public static readonly List<string> Errors = new List<string>();
		/// <summary>Runs each frame after Update and the coroutines (tweens hook in here).</summary>
		public static event Action OnUpdate;
		/// <summary>Runs at Reset, for stand-ins that keep static state.</summary>
		public static event Action OnReset;

		public static void RegisterScene(string name, Action builder) { sceneBuilders[name] = builder; }

		public static void Run(float seconds, float deltaTime = 0.02f)
		{
			// Rounds up, so Run(0.05f) with the 0.02 step runs 3 frames (2.5 rounded up) while
			// Run(1f) runs 50; Epsilon keeps float error just above a whole number from adding a
			// frame.
			int frames = (int)Math.Ceiling(seconds / deltaTime - Epsilon);
			for (int i = 0; i < frames; i++) Frame(deltaTime);
		}

		public static void Frame(float deltaTime = 0.02f)
		{
			Time.Advance(deltaTime);
			Input.NextFrame();
			RunStarts();
			fixedAccumulator += Time.deltaTime;
			// If fixedDeltaTime is 0.02, a 0.02 frame runs one fixed step, and a 0.05 frame runs
			// two and carries 0.01 into the next frame.
			while (fixedAccumulator >= Time.fixedDeltaTime - Epsilon)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.inFixedStep = true;
				foreach (MonoBehaviour mb in Running()) Call(mb, "FixedUpdate", null, false);
				Time.inFixedStep = false;
				Resume(c => c.waitPhase == Coroutine.Phase.Fixed);
			}
			foreach (MonoBehaviour mb in Running()) Call(mb, "Update", null, false);
			foreach (NavMeshAgent agent in Active<NavMeshAgent>()) if (agent.enabled) agent.Step(Time.deltaTime);
			Resume(c => c.waitPhase == Coroutine.Phase.Frame && c.resumeFrame <= Time.frameCount && Time.timeAsDouble + Epsilon >= c.resumeTime);
			Resume(c => c.waitPhase == Coroutine.Phase.Condition && !c.StillWaiting());
			RunInvokes();
			OnUpdate?.Invoke();
			foreach (MonoBehaviour mb in Running()) Call(mb, "LateUpdate", null, false);
			Resume(c => c.waitPhase == Coroutine.Phase.EndOfFrame);
			foreach (var pair in toDestroy.Where(p => p.Value <= Time.timeAsDouble + Epsilon).ToList())
			{
				toDestroy.Remove(pair);
				if (pair.Key) DestroyNow(pair.Key);
			}
			if (pendingLevel != null) LoadNow();
		}

		public static void Reset()
		{
			foreach (GameObject go in scene.ToList()) if (go.transform.parent == null && !go.destroyed) DestroyNow(go);
			scene.Clear();
			coroutines.Clear();
			invokes.Clear();
			toDestroy.Clear();
			sceneBuilders.Clear();
			pendingLevel = null;
			fixedAccumulator = 0;
			PlayerPrefs.DeleteAll();
			Time.Reset();
			Input.Reset();
			Screen.Reset();
			Application.Reset();
			Resources.Reset();
			Random.InitState(0);
			OnReset?.Invoke();
			Errors.Clear();
		}

		internal static void LoadLevel(string name) { pendingLevel = name; }

		static void LoadNow()
		{
			string name = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in scene.ToList())
				if (go.transform.parent == null && !go.destroyed) DestroyNow(go);
			toDestroy.RemoveAll(p => !p.Key);
			Application.loadedLevelName = name;
			if (sceneBuilders.TryGetValue(name, out Action builder)) builder();
		}

		// ---- scene ----
		internal static void Register(GameObject go) { scene.Add(go); }

		/// <summary>Takes an object and its children out of the scene as an asset (a prefab) that Instantiate copies.</summary>
		public static void MakeAsset(GameObject go)
		{
			Deactivate(go);
			foreach (GameObject g in Subtree(go).ToList()) { g.isAsset = true; scene.Remove(g); }
		}
		internal static List<GameObject> SceneObjects() { return scene.Where(g => !g.destroyed).ToList(); }

		static IEnumerable<T> Active<T>() where T : Component
		{
			foreach (GameObject go in SceneObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToList())
						if (c is T t && !c.destroyed) yield return t;
		}
		static IEnumerable<MonoBehaviour> Running()
		{
			return Active<MonoBehaviour>().Where(mb => mb.enabled && mb.started).ToList();
		}

		static void RunStarts()
		{
			List<MonoBehaviour> due;
			while ((due = Active<MonoBehaviour>().Where(mb => mb.enabled && mb.awoken && !mb.started).ToList()).Count > 0)
				foreach (MonoBehaviour mb in due)
				{
					// Checked again because an earlier Start in the same pass may have disabled or
					// deactivated this script; the outer loop also picks up scripts those Starts
					// woke.
					if (mb.started || !mb.isActiveAndEnabled) continue;
					mb.started = true;
					if (Call(mb, "Start", null, true) is IEnumerator routine) StartCoroutine(mb, routine, null);
				}
		}

		static IEnumerable<GameObject> Subtree(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform.Children())
				foreach (GameObject g in Subtree(child.gameObject)) yield return g;
		}

		internal static void Wake(Component c)
		{
			if (!(c is MonoBehaviour mb) || !mb.gameObject.activeInHierarchy) return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake", null, false);
			}
			if (mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed) Call(mb, "OnEnable", null, false);
		}

		internal static void Activate(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (GameObject g in Subtree(go).ToList())
				if (g.activeInHierarchy)
					foreach (Component c in g.components.ToList()) Wake(c);
		}

		internal static void Deactivate(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (GameObject g in Subtree(go).ToList())
			{
				if (!g.activeInHierarchy) continue;
				foreach (Component c in g.components.ToList())
					if (c is MonoBehaviour mb && mb.awoken && mb.enabled) Call(mb, "OnDisable", null, false);
				coroutines.RemoveAll(co => co.owner.gameObject == g);
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!(b is MonoBehaviour mb) || !mb.gameObject.activeInHierarchy) return;
			if (mb.enabled) Wake(mb);
			else if (mb.awoken) Call(mb, "OnDisable", null, false);
		}

		internal static void ScheduleDestroy(Object obj, float delay) { toDestroy.Add(new KeyValuePair<Object, double>(obj, Time.timeAsDouble + delay)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				Deactivate(go);
				foreach (GameObject g in Subtree(go).ToList())
				{
					foreach (Component c in g.components)
					{
						if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy", null, false);
						Forget(c);
					}
					g.destroyed = true;
				}
				if (go.transform.parent != null) go.transform.parent = null;
				scene.RemoveAll(g => g.destroyed);
			}
			else if (obj is Component c && !(c is Transform))
			{
				if (c is MonoBehaviour mb && mb.awoken)
				{
					if (mb.isActiveAndEnabled) Call(mb, "OnDisable", null, false);
					Call(mb, "OnDestroy", null, false);
				}
				Forget(c);
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			coroutines.RemoveAll(co => co.owner == c);
			invokes.RemoveAll(i => i.owner == c);
		}

		// ---- messages ----
		static MethodInfo Find(Type type, string name, bool withArgument)
		{
			string key = type.FullName + ":" + name + ":" + withArgument;
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				var candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod).ToList();
				found = candidates.FirstOrDefault(m => m.GetParameters().Length == (withArgument ? 1 : 0)) ?? candidates.FirstOrDefault();
			}
			return methods[key] = found;
		}

		internal static bool HasMethod(object target, string name) { return Find(target.GetType(), name, false) != null; }

		/// <summary>Calls a script's method by name as Unity's messages do; exceptions are logged.</summary>
		internal static object Call(object target, string name, object argument, bool withArgument)
		{
			// Lookup depends on whether an argument was given, so a null argument prefers the
			// parameterless overload, and a one-parameter method found instead receives its
			// parameter type's default.
			MethodInfo m = Find(target.GetType(), name, argument != null);
			if (m == null) return null;
			object[] args = m.GetParameters().Length == 0 ? null : new[] { argument ?? DefaultOf(m.GetParameters()[0].ParameterType) };
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return null;
		}
		static object DefaultOf(Type t) { return t.IsValueType ? Activator.CreateInstance(t) : null; }

		internal static void Send(GameObject go, string name, object value, SendMessageOptions options)
		{
			bool received = false;
			if (go.activeInHierarchy)
				foreach (Component c in go.components.ToList())
				{
					if (!(c is MonoBehaviour) || c.destroyed || Find(c.GetType(), name, value != null) == null) continue;
					received = true;
					// A message that is a coroutine is started as one, as Unity does.
					if (Call(c, name, value, value != null) is IEnumerator routine) StartCoroutine((MonoBehaviour)c, routine, null);
				}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine(owner, routine, methodName);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine co in coroutines.Where(c => c.owner == owner && which(c)).ToList()) Finish(co);
		}

		static void Finish(Coroutine co)
		{
			co.done = true;
			coroutines.Remove(co);
		}

		static void Resume(Func<Coroutine, bool> due)
		{
			foreach (Coroutine co in coroutines.Where(due).ToList())
				if (!co.done && coroutines.Contains(co)) Step(co);
		}

		static void Step(Coroutine co)
		{
			while (true)
			{
				IEnumerator top = co.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); Finish(co); return; }
				if (co.done) return;
				if (!moved)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) { Finish(co); return; }
					continue;
				}
				object current = top.Current;
				co.waitPhase = Coroutine.Phase.Frame;
				co.resumeFrame = Time.frameCount + 1;
				co.resumeTime = 0;
				co.waitingFor = null;
				switch (current)
				{
					// A yielded IEnumerator runs inside this coroutine at once, without waiting a
					// frame, and the outer one continues when it ends.
					case IEnumerator nested: co.stack.Push(nested); continue;
					case Coroutine other:
						// A finished Coroutine costs no wait; otherwise this one resumes after
						// Update in the first frame that finds the other done.
						if (other.done) continue;
						co.waitPhase = Coroutine.Phase.Condition;
						co.waitingFor = () => !other.done;
						return;
					case WaitForSeconds wait: co.resumeTime = Time.timeAsDouble + wait.seconds; return;
					case WaitForEndOfFrame _: co.waitPhase = Coroutine.Phase.EndOfFrame; return;
					case WaitForFixedUpdate _: co.waitPhase = Coroutine.Phase.Fixed; return;
					default: return;
				}
			}
		}

		// ---- invokes ----
		class Invocation
		{
			public MonoBehaviour owner;
			public string name;
			public double time;
			public int frame;
		}

		internal static void AddInvoke(MonoBehaviour owner, string name, float delay)
		{
			if (!HasMethod(owner, name))
			{
				Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + name + " couldn't be called.");
				return;
			}
			invokes.Add(new Invocation { owner = owner, name = name, time = Time.timeAsDouble + delay, frame = Time.frameCount });
		}
		internal static void CancelInvokes(MonoBehaviour owner, string name) { invokes.RemoveAll(i => i.owner == owner && i.name == name); }

		static void RunInvokes()
		{
			// An Invoke never runs in the frame that scheduled it, even with zero delay; due ones
			// run earliest time first.
			foreach (Invocation i in invokes.Where(i => i.frame < Time.frameCount && i.time <= Time.timeAsDouble + Epsilon).OrderBy(i => i.time).ToList())
			{
				if (!invokes.Contains(i)) continue;
				invokes.Remove(i);
				if (i.owner) Call(i.owner, i.name, null, false);
			}
		}
	}
}
