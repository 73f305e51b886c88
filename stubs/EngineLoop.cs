// The engine stand-in's runtime: what Unity's player loop does for the scripts. Lifecycle messages
// (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy, triggers), Invoke,
// coroutines, Destroy, Instantiate's copy and scene loads. The host (the start or a test) drives it
// with Step/Run; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		/// <summary>
		/// Every Step advances time by exactly this much, scaled by Time.timeScale, unlike Unity,
		/// where deltaTime follows the real time each frame took.
		/// </summary>
		public const float FrameTime = 0.02f;
		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static readonly List<InvokeCall> s_Invokes = new List<InvokeCall>();
		internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> s_Destroys = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<ValueTuple<Type, string, int>, MethodInfo> s_Methods = new Dictionary<ValueTuple<Type, string, int>, MethodInfo>();
		static readonly List<MonoBehaviour> s_Unstarted = new List<MonoBehaviour>();
		internal static bool s_MakingAsset;
		static int s_Suspend;
		static double s_FixedAccum;
		static string s_PendingScene;

		/// <summary>Scene builders by scene name, registered by the host; Application.LoadLevel runs them.</summary>
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		/// <summary>Exceptions thrown by messages, invokes and coroutines: logged and kept, as Unity logs them.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		internal sealed class InvokeCall { public MonoBehaviour Target; public string Method; public double Time; public float Repeat; }

		public static IEnumerable<GameObject> AllObjects { get { return s_Objects.ToList(); } }
		internal static IEnumerable<GameObject> ActiveObjects() { return s_Objects.Where(g => g.activeInHierarchy).ToList(); }

		// ---------------------------------------------------------------- messages
		static MethodInfo FindMethod(Type type, string name, int args)
		{
			var key = ValueTuple.Create(type, name, args);
			MethodInfo m;
			if (s_Methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
			return s_Methods[key] = m;
		}

		internal static void Send(Component c, string message, params object[] args)
		{
			MethodInfo m = FindMethod(c.GetType(), message, args.Length);
			if (m == null) return;
			try { m.Invoke(c, args); }
			catch (TargetInvocationException e) { Log(e.InnerException); }
		}
		internal static void Log(Exception e) { Errors.Add(e); Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }

		static bool Runs(Component c) { return !c.m_Destroyed && c is Behaviour && ((Behaviour)c).m_Enabled && c.m_GameObject.activeInHierarchy; }
		// A message to every running behaviour; one disabled or destroyed by an earlier one is skipped.
		static void Broadcast(string message)
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject g in s_Objects)
				if (g.activeInHierarchy)
					foreach (Component c in g.m_Components)
						if (c is MonoBehaviour && ((MonoBehaviour)c).m_Enabled) list.Add((MonoBehaviour)c);
			foreach (MonoBehaviour b in list) if (Runs(b)) Send(b, message);
		}

		// ---------------------------------------------------------------- lifecycle
		internal static Component AddComponent(GameObject go, Type type, bool awake)
		{
			if (type == typeof(RectTransform) || typeof(UI.Graphic).IsAssignableFrom(type)) MakeRect(go);
			if (type == typeof(RectTransform) || type == typeof(Transform)) return go.transform;
			Component c = (Component)Activator.CreateInstance(type, true);
			FillDefaults(c, 0);
			go.Attach(c);
			if (c is MonoBehaviour && !go.m_IsAsset) s_Unstarted.Add((MonoBehaviour)c);
			if (awake && s_Suspend == 0 && go.activeInHierarchy) Wake(c);
			return c;
		}

		static void MakeRect(GameObject go)
		{
			Transform old = go.transform;
			if (old is RectTransform) return;
			var rt = new RectTransform { m_LocalPosition = old.m_LocalPosition, m_LocalRotation = old.m_LocalRotation, m_LocalScale = old.m_LocalScale, m_Parent = old.m_Parent, m_Children = old.m_Children };
			if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
			foreach (Transform child in old.m_Children) child.m_Parent = rt;
			rt.m_GameObject = go;
			go.m_Components[0] = rt;
			old.m_Destroyed = true;
		}

		// As Unity's serializer does: public fields of [Serializable] class, list or array type are never null.
		static void FillDefaults(object o, int depth)
		{
			// This stub stops filling after three levels of nesting and looks only at public
			// fields, while Unity's serializer also fills [SerializeField] private fields and
			// nests further.
			if (depth > 3) return;
			foreach (FieldInfo f in o.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.GetValue(o) != null || f.IsInitOnly) continue;
				Type t = f.FieldType;
				if (t.IsArray) f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(o, Activator.CreateInstance(t));
				else if (IsSerializableClass(t)) { object v = Activator.CreateInstance(t, true); FillDefaults(v, depth + 1); f.SetValue(o, v); }
			}
		}
		internal static bool IsSerializableClass(Type t)
		{
			return t.IsClass && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false)
				&& !t.Assembly.GetName().Name.StartsWith("System") && t.Assembly != typeof(object).Assembly;
		}

		static void Wake(Component c)
		{
			if (c.m_Destroyed) return;
			if (!c.m_Awoken) { c.m_Awoken = true; Send(c, "Awake"); }
			var b = c as Behaviour;
			if (b != null && !c.m_Destroyed && b.m_Enabled && !b.m_OnEnableSent && c.m_GameObject.activeInHierarchy) { b.m_OnEnableSent = true; Send(c, "OnEnable"); }
		}

		static void Sleep(Component c)
		{
			var b = c as Behaviour;
			if (b != null && b.m_OnEnableSent) { b.m_OnEnableSent = false; Send(c, "OnDisable"); }
		}

		static IEnumerable<GameObject> Hierarchy(GameObject go)
		{
			yield return go;
			foreach (Transform t in go.transform) foreach (GameObject g in Hierarchy(t.gameObject)) yield return g;
		}

		internal static void ActivationChanged(GameObject go, bool wasActive)
		{
			if (go.m_IsAsset || s_Suspend > 0) return;
			bool now = go.activeInHierarchy;
			if (now == wasActive) return;
			foreach (GameObject g in Hierarchy(go).ToList())
				foreach (Component c in g.m_Components.ToList())
				{
					if (now && g.activeInHierarchy) Wake(c);
					else if (!now) Sleep(c);
				}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.m_GameObject.m_IsAsset || s_Suspend > 0 || !b.m_GameObject.activeInHierarchy) return;
			if (b.m_Enabled) Wake(b); else Sleep(b);
			if (b is NavMeshAgent && b.m_Enabled) ((NavMeshAgent)b).m_Stopped = false;
		}

		static void RunStarts()
		{
			s_Unstarted.RemoveAll(b => b.m_Destroyed || b.m_Started);
			for (int pass = 0; pass < 10; pass++)
			{
				var pending = s_Unstarted.Where(Runs).ToList();
				if (pending.Count == 0) return;
				foreach (MonoBehaviour b in pending)
					if (!b.m_Started && Runs(b)) { b.m_Started = true; s_Unstarted.Remove(b); Send(b, "Start"); }
			}
		}

		// ---------------------------------------------------------------- invoke and coroutines
		internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
		{
			s_Invokes.Add(new InvokeCall { Target = target, Method = method, Time = Time.s_Time + time, Repeat = repeat });
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { Owner = owner, Routine = routine };
			s_Coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			bool more;
			try { more = co.Routine.MoveNext(); }
			catch (Exception e) { Log(e); more = false; }
			if (!more) { s_Coroutines.Remove(co); return; }
			var wait = co.Routine.Current as WaitForSeconds;
			// Any yielded value other than WaitForSeconds, including null, a nested Coroutine,
			// WaitForEndOfFrame or WaitForFixedUpdate, resumes on the next frame's pass here;
			// Unity instead waits for a yielded Coroutine to finish and resumes the fixed-step and
			// end-of-frame waits at those points of the frame.
			co.ResumeAt = wait != null ? Time.s_Time + wait.m_Seconds : Time.s_Time + 1e-9;
		}

		static void RunInvokesAndCoroutines()
		{
			while (true)
			{
				InvokeCall due = s_Invokes.Where(i => i.Time <= Time.s_Time + 1e-9).OrderBy(i => i.Time).FirstOrDefault();
				if (due == null) break;
				if (due.Repeat > 0) due.Time += Math.Max(due.Repeat, FrameTime); else s_Invokes.Remove(due);
				if (!due.Target) { s_Invokes.Remove(due); continue; }
				MethodInfo m = FindMethod(due.Target.GetType(), due.Method, 0);
				if (m == null) { Debug.LogError("Trying to Invoke method: " + due.Target.GetType().Name + "." + due.Method + " couldn't be called."); continue; }
				try { m.Invoke(due.Target, null); }
				catch (TargetInvocationException e) { Log(e.InnerException); }
			}
			foreach (Coroutine co in s_Coroutines.ToList())
			{
				if (!co.Owner || !co.Owner.m_GameObject.activeInHierarchy) { s_Coroutines.Remove(co); continue; }
				if (co.ResumeAt <= Time.s_Time && s_Coroutines.Contains(co)) Advance(co);
			}
		}

		// ---------------------------------------------------------------- destroy
		internal static void ScheduleDestroy(Object obj, float delay)
		{
			s_Destroys.Add(new KeyValuePair<Object, double>(obj, Time.s_Time + delay));
		}

		static void RunDestroys()
		{
			foreach (var d in s_Destroys.Where(d => d.Value <= Time.s_Time + 1e-9).ToList())
			{
				s_Destroys.Remove(d);
				DestroyNow(d.Key);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			var go = obj as GameObject;
			if (go == null)
			{
				var c = (Component)obj;
				// Destroying a Transform here destroys its whole GameObject, whereas Unity refuses
				// with an error and leaves the object in place.
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				if (c.m_GameObject.activeInHierarchy) Sleep(c);
				if (c.m_Awoken) Send(c, "OnDestroy");
				c.m_Destroyed = true;
				c.m_GameObject.m_Components.Remove(c);
				return;
			}
			var all = Hierarchy(go).ToList();
			foreach (GameObject g in all) if (g.activeInHierarchy) foreach (Component c in g.m_Components.ToList()) Sleep(c);
			foreach (GameObject g in all) foreach (Component c in g.m_Components.ToList()) if (c.m_Awoken) Send(c, "OnDestroy");
			go.transform.SetParentSilently(null);
			foreach (GameObject g in all)
			{
				g.m_Destroyed = true;
				foreach (Component c in g.m_Components) c.m_Destroyed = true;
				s_Objects.Remove(g);
			}
			s_Invokes.RemoveAll(i => !i.Target);
			s_Coroutines.RemoveAll(c => !c.Owner);
		}

		// ---------------------------------------------------------------- instantiate
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			s_Suspend++;
			GameObject copy;
			try
			{
				copy = CopyTree(source, null, map);
				foreach (var pair in map.ToList())
					if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
			}
			finally { s_Suspend--; }
			copy.name = source.name + "(Clone)";
			if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation.Value; }
			if (s_Suspend == 0 && copy.activeInHierarchy) ActivationChanged(copy, false);
			return original is GameObject ? copy : (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag, m_ActiveSelf = src.m_ActiveSelf, hideFlags = src.hideFlags };
			if (src.transform is RectTransform) MakeRect(go);
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.m_Components.Skip(1)) map[c] = AddComponent(go, c.GetType(), false);
			go.transform.SetParentSilently(parent);
			foreach (Transform child in src.transform) CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		// The hierarchy and lifecycle state that a copy gets of its own.
		static readonly HashSet<string> s_NotCopied = new HashSet<string> { "m_Parent", "m_Children", "m_Awoken", "m_Started", "m_OnEnableSent" };

		// Serialized fields only (public, [SerializeField], or an engine component's own state); the rest
		// keep what the constructor gave them, so no table or list is shared between copies.
		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || s_NotCopied.Contains(f.Name)) continue;
					bool engine = t.Assembly == typeof(Object).Assembly && typeof(Component).IsAssignableFrom(t);
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false) && !engine) continue;
					object v;
					if (TryCopyValue(f.GetValue(from), f.FieldType, map, out v)) f.SetValue(to, v);
				}
		}

		static bool TryCopyValue(object value, Type type, Dictionary<object, object> map, out object result)
		{
			result = value;
			if (value == null) return true;
			if (value is Object) { object m; if (map.TryGetValue(value, out m)) result = m; return true; }
			if (type.IsValueType || type == typeof(string)) return true;
			if (type.IsArray)
			{
				var src = (Array)value;
				Array arr = Array.CreateInstance(type.GetElementType(), src.Length);
				for (int i = 0; i < src.Length; i++) { object e; if (!TryCopyValue(src.GetValue(i), type.GetElementType(), map, out e)) return false; arr.SetValue(e, i); }
				result = arr;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value) { object e; if (!TryCopyValue(item, type.GetGenericArguments()[0], map, out e)) return false; list.Add(e); }
				result = list;
				return true;
			}
			if (IsSerializableClass(value.GetType()))
			{
				object copy = Activator.CreateInstance(value.GetType(), true);
				foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				{
					object v;
					if (!f.IsInitOnly && TryCopyValue(f.GetValue(value), f.FieldType, map, out v)) f.SetValue(copy, v);
				}
				result = copy;
				return true;
			}
			return false;
		}

		// ---------------------------------------------------------------- scenes
		internal static void RequestScene(string name) { s_PendingScene = name; }

		static void LoadPendingScene()
		{
			if (s_PendingScene == null) return;
			string name = s_PendingScene;
			s_PendingScene = null;
			foreach (GameObject go in s_Objects.Where(g => g.transform.parent == null && !g.m_DontDestroy && (g.hideFlags & HideFlags.DontSave) == 0).ToList())
				DestroyNow(go);
			s_Destroys.RemoveAll(d => !d.Key);
			Physics.s_Pairs.Clear();
			Application.s_LoadedLevelName = name;
			// A scene name never registered in Scenes throws KeyNotFoundException out of Step
			// here, after the old scene is already torn down, whereas Unity logs that the level
			// can't be loaded and carries on.
			BuildScene(Scenes[name]);
		}

		/// <summary>Runs a scene builder as a scene load does: everything is wired before any Awake.</summary>
		public static void BuildScene(Action build)
		{
			int before = s_Objects.Count;
			s_Suspend++;
			try { build(); }
			finally { s_Suspend--; }
			foreach (GameObject go in s_Objects.Skip(before).Where(g => g.transform.parent == null).ToList())
				if (go.activeInHierarchy) ActivationChanged(go, false);
		}

		// ---------------------------------------------------------------- the frame
		/// <summary>One frame of FrameTime seconds of real time.</summary>
		public static void Step()
		{
			Time.s_FrameCount++;
			LoadPendingScene();
			Input.BeginFrame();
			Time.s_DeltaTime = FrameTime * Time.timeScale;
			RunStarts();
			s_FixedAccum += Time.s_DeltaTime;
			while (s_FixedAccum >= Time.fixedDeltaTime - 1e-7)
			{
				s_FixedAccum -= Time.fixedDeltaTime;
				Time.s_InFixed = true;
				Broadcast("FixedUpdate");
				Physics.Simulate();
				Time.s_InFixed = false;
				RunStarts();
			}
			Time.s_Time += Time.s_DeltaTime;
			Broadcast("Update");
			NavMeshAgent.MoveAll();
			RunInvokesAndCoroutines();
			RunStarts();
			Broadcast("LateUpdate");
			RunDestroys();
			Input.EndFrame();
		}

		/// <summary>Runs frames for the given seconds of real time.</summary>
		public static void Run(float seconds)
		{
			for (int i = 0, n = (int)Math.Round(seconds / FrameTime); i < n; i++) Step();
		}

		/// <summary>Clears the world, the clock and the input, as a new process would start.</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_Objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(go);
			s_Objects.Clear();
			s_Invokes.Clear();
			s_Coroutines.Clear();
			s_Destroys.Clear();
			s_Unstarted.Clear();
			Physics.s_Pairs.Clear();
			Errors.Clear();
			s_PendingScene = null;
			s_FixedAccum = 0;
			Time.s_Time = 0;
			Time.s_FrameCount = 0;
			Time.timeScale = 1f;
			Input.Clear();
			Application.Reset();
		}
	}
}
