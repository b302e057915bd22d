// Stand-in for the Unity engine: the frame loop, lifecycle, coroutines, scene table, Time, Application and Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The engine's part that a program or test drives: frames, scenes, and what a scene would have wired.</summary>
	public static class Engine
	{
		public static float FrameTime = 1f / 30f;
		public static int frameCount { get; private set; }
		public static bool QuitRequested { get; internal set; }
		public static string LastOpenedURL { get; internal set; }
		public static readonly List<Exception> Exceptions = new List<Exception>();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> laterDestroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<Component> pending = new List<Component>();
		static int building;
		static bool inFrame;
		static string levelToLoad;
		static AsyncOperation levelOperation;

		public static void AddScene(string name, Action build) { scenes[name] = build; }

		public static void Frame()
		{
			inFrame = true;
			frameCount++;
			WWW.WaitForPending(FrameTime);
			Time.Advance(FrameTime);
			try
			{
				for (int i = 0; i < 10; i++)
				{
					var starting = behaviours.Where(b => !b.started && b.m_Enabled && b.awoken && b.gameObject.live).ToArray();
					if (starting.Length == 0) break;
					foreach (MonoBehaviour b in starting)
						if (!b.started && !b.destroyed && b.m_Enabled && b.gameObject.live) { b.started = true; Call(b, "Start"); }
				}
				ForEachRunning("Update");
				StepCoroutines(false);
				ForEachRunning("LateUpdate");
				StepCoroutines(true);
				foreach (var d in laterDestroys.ToArray())
					if (d.Value <= Time.time) { laterDestroys.Remove(d); Object.Destroy(d.Key); }
				if (levelToLoad != null)
				{
					string level = levelToLoad;
					AsyncOperation op = levelOperation;
					levelToLoad = null; levelOperation = null;
					LoadLevelNow(level);
					if (op != null) op.isDone = true;
				}
			}
			finally
			{
				Input.keysDown.Clear();
				inFrame = false;
			}
		}

		public static void Run(int frames)
		{
			for (int i = 0; i < frames && !QuitRequested; i++) Frame();
		}

		public static bool RunUntil(Func<bool> condition, int maxFrames)
		{
			for (int i = 0; i < maxFrames && !QuitRequested; i++)
			{
				if (condition()) return true;
				Frame();
			}
			return condition();
		}

		public static void Reset()
		{
			foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToArray()) DestroyNow(go);
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); laterDestroys.Clear(); scenes.Clear(); pending.Clear();
			Exceptions.Clear();
			building = 0; frameCount = 0; levelToLoad = null; levelOperation = null;
			QuitRequested = false; LastOpenedURL = null;
			Time.Reset();
			Application.loadedLevelName = "";
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Input.keysDown.Clear();
			Application.platform = RuntimePlatform.LinuxPlayer;
			Random.rng = new System.Random(0);
			Resources.cache.Clear();
			Caching.CleanCache();
			PlayerPrefs.Reload();
		}

		/// <summary>Runs build with Awake/OnEnable held back until everything in it exists, as a scene load does.</summary>
		public static void Build(Action build)
		{
			building++;
			try { build(); }
			finally { building--; }
			if (building > 0) return;
			while (pending.Count > 0)
			{
				Component[] list = pending.ToArray();
				pending.Clear();
				foreach (Component c in list) if (!c.destroyed && c.gameObject.live) Enable(c);
			}
		}

		/// <summary>Gives each serialized reference field still null what a scene would have wired: a blank child object
		/// with that component (named after the field); arrays and lists become empty, strings "".</summary>
		public static T Wire<T>(T component) where T : Component { Build(() => Wire(component, 2)); return component; }
		public static GameObject Wire(GameObject go)
		{
			Build(() => { foreach (Component c in go.components.ToArray()) if (!(c is Transform)) Wire(c, 2); });
			return go;
		}
		internal static void Wire(Component component, int depth, ICollection<string> leftEmpty = null)
		{
			foreach (FieldInfo f in SerializedFields(component.GetType()))
			{
				if (f.GetValue(component) != null || (leftEmpty != null && leftEmpty.Contains(f.Name))) continue;
				Type t = f.FieldType;
				if (t == typeof(string)) f.SetValue(component, "");
				else if (t.IsArray) f.SetValue(component, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(component, Activator.CreateInstance(t));
				else if (f.IsDefined(typeof(HideInInspector), true)) continue;
				else if (t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract))
				{
					if (depth <= 0) continue;
					GameObject child = new GameObject(f.Name, component.gameObject.template);
					child.transform.SetParent(component.transform, false);
					if (t == typeof(GameObject)) f.SetValue(component, child);
					else if (t == typeof(Transform)) f.SetValue(component, child.transform);
					else
					{
						Component added = child.AddComponent(t);
						Wire(added, depth - 1);
						f.SetValue(component, added);
					}
				}
				else if (!typeof(Object).IsAssignableFrom(t) && t.IsClass && IsSerializable(t) && t.GetConstructor(Type.EmptyTypes) != null)
					f.SetValue(component, Activator.CreateInstance(t));
			}
		}

		internal static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false))
						yield return f;
		}

		// ---- lifecycle ----

		internal static void Added(Component c)
		{
			if (c.gameObject.template) return;
			if (c is MonoBehaviour) behaviours.Add((MonoBehaviour)c);
			if (c.gameObject.live) Enable(c);
		}

		static void Enable(Component c)
		{
			if (building > 0) { if (!pending.Contains(c)) pending.Add(c); return; }
			if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
			if (c is Behaviour && ((Behaviour)c).m_Enabled && !c.destroyed && c.gameObject.live) Call(c, "OnEnable");
		}

		static void Disable(Component c)
		{
			pending.Remove(c);
			if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c, x => true);
			if (c.awoken && c is Behaviour && ((Behaviour)c).m_Enabled) Call(c, "OnDisable");
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			foreach (Component c in go.components.ToArray())
				if (!c.destroyed) { if (nowActive) Enable(c); else Disable(c); }
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.m_Active) ActiveChanged(child.gameObject, nowActive);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.gameObject == null || !b.gameObject.live || !b.awoken) return;
			Call(b, b.m_Enabled ? "OnEnable" : "OnDisable");
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject)
			{
				var go = (GameObject)obj;
				if (go.live) ActiveChanged(go, false);
				DestroyTree(go);
				if (go.transform.m_Parent != null) go.transform.m_Parent.children.Remove(go.transform);
			}
			else if (obj is Component)
			{
				var c = (Component)obj;
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				if (c.gameObject.live) Disable(c);
				DestroyComponent(c);
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
			foreach (Component c in go.components.ToArray()) DestroyComponent(c);
			objects.Remove(go);
			go.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			if (c.awoken) Call(c, "OnDestroy");
			c.destroyed = true;
			if (c is MonoBehaviour) { behaviours.Remove((MonoBehaviour)c); StopCoroutines((MonoBehaviour)c, x => true); }
		}

		internal static void DestroyLater(Object obj, float t) { laterDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

		static void ForEachRunning(string method)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && !b.destroyed && b.m_Enabled && b.gameObject.live) Call(b, method);
		}

		// ---- reflection calls ----

		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> plainMethods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		/// <summary>Calls a lifecycle method (private or public, no arguments) if the component's class has one.</summary>
		static void Call(Component c, string name)
		{
			var key = new KeyValuePair<Type, string>(c.GetType(), name);
			MethodInfo m;
			if (!plainMethods.TryGetValue(key, out m)) plainMethods[key] = m = FindMethod(c.GetType(), name, null, false, true);
			if (m != null) Run(c, m, null);
		}

		static MethodInfo FindMethod(Type type, string name, object arg, bool hasArg, bool noArgsOnly)
		{
			MethodInfo none = null, one = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 0) { if (none == null) none = m; }
					else if (ps.Length == 1 && !noArgsOnly && one == null && (!hasArg || Accepts(ps[0].ParameterType, arg))) one = m;
				}
			return hasArg ? one ?? none : none ?? one;
		}

		static bool Accepts(Type t, object arg)
		{
			return t.IsInstanceOfType(arg) || (arg is string && (t.IsPrimitive || t.IsEnum || t == typeof(Vector2))) || (arg.GetType().IsPrimitive && t.IsPrimitive);
		}

		// A typed "x,y" is a Vector2 (a drag's delta).
		static object Point(string s)
		{
			string[] xy = s.Split(',');
			if (xy.Length != 2) throw new FormatException(s);
			return new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
		}

		static object Run(Component c, MethodInfo m, object arg)
		{
			try
			{
				object[] args = null;
				if (m.GetParameters().Length == 1)
				{
					Type t = m.GetParameters()[0].ParameterType;
					if (arg == null) arg = t.IsValueType ? Activator.CreateInstance(t) : null;
					else if (!t.IsInstanceOfType(arg)) arg = t.IsEnum ? Enum.Parse(t, arg.ToString(), true) : t == typeof(Vector2) ? Point(arg.ToString()) : Convert.ChangeType(arg, t, CultureInfo.InvariantCulture);
					args = new[] { arg };
				}
				object result = m.Invoke(c, args);
				if (result is IEnumerator && c is MonoBehaviour)
				{
					StartCoroutine((MonoBehaviour)c, (IEnumerator)result, m.Name);
					return null;
				}
				return result;
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
			catch (Exception e) when (e is FormatException || e is InvalidCastException || e is ArgumentException) { Report(e); }
			return null;
		}

		/// <summary>Calls a method by name on one behaviour, as StartCoroutine(string) and Invoke do.</summary>
		internal static object Invoke(MonoBehaviour b, string name, object arg, bool hasArg)
		{
			MethodInfo m = FindMethod(b.GetType(), name, arg, hasArg, false);
			if (m == null) return null;
			object[] args = m.GetParameters().Length == 1 ? new[] { arg } : null;
			try { return m.Invoke(b, args); }
			catch (TargetInvocationException e) { Report(e.InnerException); return null; }
		}

		/// <summary>SendMessage: every behaviour of the object that has the method gets the call.</summary>
		internal static bool Send(GameObject go, string name, object arg, bool hasArg)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.destroyed) continue;
				MethodInfo m = FindMethod(c.GetType(), name, arg, hasArg, false);
				if (m == null) continue;
				received = true;
				Run(c, m, arg);
			}
			return received;
		}

		internal static void Report(Exception e)
		{
			Exceptions.Add(e);
			Console.WriteLine(e);
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			var co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			if (routine == null) { co.done = true; return co; }
			if (owner.gameObject != null && !owner.gameObject.live)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				co.done = true;
				return co;
			}
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (co.owner == owner && which(co)) { co.done = true; coroutines.Remove(co); }
		}

		static void Advance(Coroutine co)
		{
			while (!co.done && co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Report(e); break; }
				if (co.done) return;
				if (!moved) { co.stack.Pop(); continue; }
				object cur = top.Current;
				if (cur is IEnumerator) { co.stack.Push((IEnumerator)cur); continue; }
				co.wait = cur;
				co.yieldedFrame = frameCount;
				if (cur is WaitForSeconds) co.resumeAt = Time.time + ((WaitForSeconds)cur).seconds;
				return;
			}
			co.done = true;
			coroutines.Remove(co);
		}

		static void StepCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				MonoBehaviour o = co.owner;
				if (o.destroyed || (o.gameObject != null && !o.gameObject.live)) { co.done = true; coroutines.Remove(co); continue; }
				object w = co.wait;
				bool ready;
				if (w is WaitForEndOfFrame) ready = endOfFrame;
				else if (endOfFrame) ready = false;
				else if (w is WaitForSeconds) ready = Time.time >= co.resumeAt;
				else if (w is Coroutine) ready = ((Coroutine)w).done;
				else if (w is WWW) ready = ((WWW)w).isDone;
				else if (w is AsyncOperation) ready = ((AsyncOperation)w).isDone;
				else ready = frameCount > co.yieldedFrame;
				if (ready) Advance(co);
			}
		}

		// ---- scenes ----

		internal static AsyncOperation LoadLevel(string name)
		{
			var op = new AsyncOperation();
			if (inFrame) { levelToLoad = name; levelOperation = op; }
			else { LoadLevelNow(name); op.isDone = true; }
			return op;
		}

		static void LoadLevelNow(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.dontDestroy).ToArray()) DestroyNow(go);
			Application.loadedLevelName = name;
			Build(build);
		}

		// ---- cloning ----

		internal static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject clone = CloneObject(src, null, map);
			clone.name = src.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					foreach (FieldInfo f in SerializedFields(pair.Key.GetType()))
						if (IsSerializable(f.FieldType)) f.SetValue(pair.Value, CopyValue(f.GetValue(pair.Key), map, 0));
			return clone;
		}

		static GameObject CloneObject(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, false) { tag = src.tag, layer = src.layer, isStatic = src.isStatic };
			go.m_Active = src.m_Active;
			map[src] = go;
			map[src.transform] = go.transform;
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.m_GameObject = go;
				if (c is Behaviour) ((Behaviour)copy).m_Enabled = ((Behaviour)c).m_Enabled;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform.children.ToArray()) CloneObject(child.gameObject, go.transform, map);
			foreach (Component c in go.components.ToArray()) if (!(c is Transform)) Added(c);
			return go;
		}

		/// <summary>What Unity's serializer keeps: primitives, enums, strings, structs, engine objects, [Serializable]
		/// classes of the program, and arrays or lists of these.</summary>
		static bool IsSerializable(Type t)
		{
			if (t.IsArray) return IsSerializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
			if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (typeof(Delegate).IsAssignableFrom(t) || t.Assembly == typeof(object).Assembly || t.IsAbstract || t.IsGenericType) return false;
			return t.IsDefined(typeof(SerializableAttribute), false);
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object)
			{
				Object mapped;
				return map.TryGetValue((Object)v, out mapped) ? mapped : v;
			}
			if (depth > 8) return v;
			if (v is Array)
			{
				var a = (Array)((Array)v).Clone();
				for (int i = 0; i < a.Length; i++) a.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return a;
			}
			if (v is IList)
			{
				var l = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in (IList)v) l.Add(CopyValue(e, map, depth + 1));
				return l;
			}
			object copy = Activator.CreateInstance(v.GetType(), true);
			for (Type t = v.GetType(); t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && IsSerializable(f.FieldType))
						f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
			return copy;
		}

		// ---- types by name ----

		static Dictionary<string, List<Type>> typesByName;

		/// <summary>Finds a class by its full or simple name in every assembly the program uses (engine objects first).</summary>
		public static Type FindType(string name)
		{
			if (typesByName == null || !typesByName.ContainsKey(name))
			{
				LoadReferencedAssemblies();
				typesByName = new Dictionary<string, List<Type>>();
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type[] types;
					try { types = a.GetTypes(); }
					catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
					foreach (Type t in types)
						foreach (string key in new[] { t.FullName, t.Name })
						{
							List<Type> list;
							if (!typesByName.TryGetValue(key, out list)) typesByName[key] = list = new List<Type>();
							list.Add(t);
						}
				}
			}
			List<Type> found;
			if (!typesByName.TryGetValue(name, out found)) return null;
			return found.FirstOrDefault(t => typeof(Object).IsAssignableFrom(t)) ?? found[0];
		}

		static void LoadReferencedAssemblies()
		{
			var seen = new HashSet<string>(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetName().Name));
			var queue = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
			while (queue.Count > 0)
				foreach (AssemblyName n in queue.Dequeue().GetReferencedAssemblies())
				{
					if (!seen.Add(n.Name)) continue;
					try { queue.Enqueue(Assembly.Load(n)); } catch (Exception) { }
				}
		}
	}

	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float timeScale = 1;
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get { return Engine.frameCount; } }

		internal static void Advance(float step)
		{
			deltaTime = step * timeScale;
			time += deltaTime;
			// Here realtimeSinceStartup grows by the simulated frame step, unaffected by
			// timeScale, not by wall-clock time as in Unity.
			realtimeSinceStartup += step;
		}
		internal static void Reset() { deltaTime = 0; time = 0; timeScale = 1; realtimeSinceStartup = 0; }
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		static string m_PersistentDataPath;
		/// <summary>
		/// Both are settable here so a caller can choose the network state and platform. In Unity,
		/// internetReachability and platform are read-only.
		/// </summary>
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
		/// <summary>
		/// Fixed here: never the editor, always playing. Unity reports where and how the player is
		/// actually running.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>
		/// Here dataPath is a Data folder under persistentDataPath. In Unity it is the game's own
		/// data folder, apart from persistent storage.
		/// </summary>
		public static string dataPath { get { return Path.Combine(persistentDataPath, "Data"); } }
		public static string persistentDataPath
		{
			get
			{
				if (m_PersistentDataPath == null) m_PersistentDataPath = Path.Combine(Path.GetTempPath(), "game-persistent");
				Directory.CreateDirectory(m_PersistentDataPath);
				return m_PersistentDataPath;
			}
			// Unity's persistentDataPath is read-only. Here it can be set, and setting it also
			// calls PlayerPrefs.Reload.
			set { m_PersistentDataPath = value; PlayerPrefs.Reload(); }
		}

		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.LoadLevel(name); }
		public static void OpenURL(string url)
		{
			// Nothing is opened here: the URL is only recorded in Engine.LastOpenedURL and
			// printed, where Unity hands it to the system to open.
			Engine.LastOpenedURL = url;
			Console.WriteLine("OpenURL: " + url);
		}
		/// <summary>
		/// Only raises a flag that Run and RunUntil check before each frame. Unity's Quit closes
		/// the player.
		/// </summary>
		public static void Quit() { Engine.QuitRequested = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		/// <summary>
		/// The context object is ignored here. Unity uses it to select that object in the editor
		/// when the message is clicked.
		/// </summary>
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		/// <summary>
		/// Does nothing here. Unity's Debug.Break pauses the editor.
		/// </summary>
		public static void Break() { }
		public static void DebugBreak() { }
	}
}
