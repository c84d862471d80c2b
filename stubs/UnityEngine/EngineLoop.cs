// Stand-in for the Unity engine: the frame loop, object registry, lifecycle calls, scene table and blank art (scene and prefab objects that make what is asked of them) that player/ and tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>
	/// The engine's own loop, driven by player/ and tests: one Step is one frame.
	/// </summary>
	public static class EngineLoop
	{
		public const float DefaultFrameStep = 1f / 30f;

		/// <summary>Set by Application.Quit: the program asked to end (player/ stops running frames).</summary>
		public static bool QuitRequested { get; internal set; }

		/// <summary>Length of one frame in seconds (Time.deltaTime).</summary>
		public static float FrameStep = DefaultFrameStep;

		internal const int DontDestroyOnLoadScene = -1;

		private static readonly List<GameObject> s_gameObjects = new List<GameObject>();
		private static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		private static readonly List<KeyValuePair<Object, float>> s_destroyQueue = new List<KeyValuePair<Object, float>>();
		private static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
		private static readonly List<Action> s_pluginAnswers = new List<Action>();
		private static readonly Dictionary<string, SceneEntry> s_sceneTable = new Dictionary<string, SceneEntry>();
		private static readonly List<PendingLoad> s_pendingLoads = new List<PendingLoad>();
		private static readonly Dictionary<Type, Lifecycle> s_lifecycle = new Dictionary<Type, Lifecycle>();
		private static readonly Dictionary<Type, Type> s_concreteTypes = new Dictionary<Type, Type>();
		private static Scene s_activeScene;
		private static int s_nextSceneHandle = 1;
		private static int s_suspendLifecycle;
		internal static int s_creatingAssets;
		private static int? s_creationScene;
		private static string s_guiPress;
		private static Action<bool> s_guiPressed;

		private sealed class InvokeEntry
		{
			public MonoBehaviour Target;
			public string Method;
			public float Due;
			public int Frame;
		}

		private sealed class SceneEntry
		{
			public string RootName;
			public Type[] Behaviours;
		}

		private sealed class PendingLoad
		{
			public string Name;
			public LoadSceneMode Mode;
			public AsyncOperation Operation;
		}

		private sealed class Lifecycle
		{
			public MethodInfo Awake, OnEnable, Start, Update, LateUpdate, OnGUI, OnDisable, OnDestroy;
		}

		static EngineLoop()
		{
			s_activeScene = new Scene(0, "");
		}

		#region Public loop API

		/// <summary>Runs one frame: time, pending Start, Update, Invoke, coroutines, LateUpdate, OnGUI, end of frame, destroys, scene loads.</summary>
		public static void Step()
		{
			Time.Advance(FrameStep);
			Input.BeginFrame();
			// What a native plug-in answered since the last frame reaches the program now.
			foreach (Action answer in s_pluginAnswers.ToArray())
			{
				s_pluginAnswers.Remove(answer);
				try
				{
					answer();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}

			foreach (MonoBehaviour mb in s_behaviours.ToArray())
			{
				if (!mb.m_destroyed && !mb.m_started && mb.m_awoken && mb.m_enabled && mb.m_gameObject.IsLive)
				{
					mb.m_started = true;
					// As the engine does when a behaviour starts (after Awake), it hears that the app is not paused.
					MethodInfo pause = FindMessageMethod(mb.GetType(), "OnApplicationPause", false);
					if (pause != null)
						Call(mb, pause, new object[] { false });
					object result = Call(mb, LifecycleOf(mb.GetType()).Start);
					IEnumerator routine = result as IEnumerator;
					if (routine != null && !mb.m_destroyed && mb.m_gameObject.IsLive)
						mb.StartCoroutine(routine);
				}
			}
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
				if (!mb.m_destroyed && mb.m_started && mb.m_enabled && mb.m_gameObject.IsLive)
					Call(mb, LifecycleOf(mb.GetType()).Update);

			RunInvokes();
			Coroutines.RunFrame(false);

			foreach (MonoBehaviour mb in s_behaviours.ToArray())
				if (!mb.m_destroyed && mb.m_started && mb.m_enabled && mb.m_gameObject.IsLive)
					Call(mb, LifecycleOf(mb.GetType()).LateUpdate);

			// The immediate-mode GUI, once a frame: a button press asked for reaches this frame's OnGUI.
			GUILayout.s_pressing = s_guiPress;
			GUILayout.s_pressed = false;
			s_guiPress = null;
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
				if (!mb.m_destroyed && mb.m_started && mb.m_enabled && mb.m_gameObject.IsLive)
					Call(mb, LifecycleOf(mb.GetType()).OnGUI);
			if (GUILayout.s_pressing != null && s_guiPressed != null)
				s_guiPressed(GUILayout.s_pressed);
			GUILayout.s_pressing = null;

			Coroutines.RunFrame(true);
			RunDestroys();
			RunSceneLoads();
			Input.EndFrame();
		}

		/// <summary>Runs frames until the given engine time has passed.</summary>
		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / FrameStep - 1e-4);
			for (int i = 0; i < frames; i++)
				Step();
		}

		/// <summary>Runs frames until the condition holds (checked before each frame) or maxSeconds of engine time pass; returns whether it holds.</summary>
		public static bool RunUntil(Func<bool> condition, float maxSeconds)
		{
			float end = Time.unscaledTime + maxSeconds;
			while (!condition())
			{
				if (Time.unscaledTime >= end - 1e-5f)
					return false;
				Step();
			}
			return true;
		}

		/// <summary>Destroys all objects and clears the loaded scenes, coroutines, invokes, input and time; the scene table stays.</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_gameObjects.ToArray())
			{
				if (go.m_destroyed || go.transform.parent != null)
					continue;
				try
				{
					DestroyGameObject(go);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
			s_gameObjects.Clear();
			s_behaviours.Clear();
			s_destroyQueue.Clear();
			s_invokes.Clear();
			s_pluginAnswers.Clear();
			s_pendingLoads.Clear();
			s_guiPress = null;
			Coroutines.Clear();
			s_activeScene = new Scene(0, "");
			s_suspendLifecycle = 0;
			s_creationScene = null;
			FrameStep = DefaultFrameStep;
			QuitRequested = false;
			Time.Reset();
			Input.Reset();
			Resources.Reset();
			PlayerPrefs.Reset();
		}

		/// <summary>Adds a scene to the table: loading it builds a root GameObject named rootObjectName carrying these behaviours.</summary>
		public static void RegisterScene(string sceneName, string rootObjectName, params Type[] rootBehaviours)
		{
			s_sceneTable[sceneName] = new SceneEntry { RootName = rootObjectName, Behaviours = rootBehaviours ?? new Type[0] };
		}

		/// <summary>Loads a scene from the table at once (the first scene of the program).</summary>
		public static void LoadFirstScene(string sceneName)
		{
			if (!s_sceneTable.ContainsKey(sceneName))
			{
				LogUnknownScene(sceneName);
				return;
			}
			DoLoad(new PendingLoad { Name = sceneName, Mode = LoadSceneMode.Single, Operation = new AsyncOperation() });
		}

		/// <summary>Presses the immediate-mode GUI's button with this text in the next frame's OnGUI; pressed then hears whether a button showed it.</summary>
		public static void PressGUIButton(string text, Action<bool> pressed)
		{
			s_guiPress = text;
			s_guiPressed = pressed;
		}

		/// <summary>Presses a key for the next frame only (down in that frame, up in the frame after).</summary>
		public static void PressKey(KeyCode key)
		{
			Input.QueueKey(key, true);
			Input.QueueRelease(key);
		}

		#endregion

		#region Registry

		internal static void Register(GameObject go)
		{
			go.m_sceneHandle = s_creationScene ?? s_activeScene.handle;
			s_gameObjects.Add(go);
		}

		internal static IEnumerable<GameObject> LiveGameObjects()
		{
			foreach (GameObject go in s_gameObjects.ToArray())
				if (!go.m_destroyed)
					yield return go;
		}

		internal static GameObject FindGameObject(string name, Assembly caller)
		{
			GameObject found = FindGameObject(name);
			if (found != null || name == null || name.IndexOf('/') < 0 || IsStandIn(caller))
				return found;
			// Under blank art, the part of the path that is not there is made.
			string[] parts = name.Split('/');
			for (int k = parts.Length - 1; k > 0; k--)
			{
				GameObject prefix = FindGameObject(string.Join("/", parts, 0, k));
				if (prefix != null)
				{
					if (!prefix.m_isArt)
						return null;
					Transform t = prefix.transform.FindFor(string.Join("/", parts, k, parts.Length - k), caller);
					return t == null ? null : t.gameObject;
				}
			}
			return null;
		}

		/// <summary>Every active object at a path (as GameObject.Find reads it), in the order they were made; makes no blank art.</summary>
		public static List<GameObject> FindAll(string path)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in s_gameObjects.ToArray())
				if (go.activeInHierarchy && !go.m_isAsset && FindGameObject(path, go))
					found.Add(go);
			return found;
		}

		private static GameObject FindGameObject(string name)
		{
			foreach (GameObject go in s_gameObjects)
				if (FindGameObject(name, go))
					return go;
			return null;
		}

		private static bool FindGameObject(string name, GameObject go)
		{
			if (name == null || go.m_destroyed || !go.activeInHierarchy)
				return false;
			if (name.IndexOf('/') < 0)
				return go.name == name;
			bool rooted = name.StartsWith("/");
			List<string> parts = new List<string>();
			foreach (string p in name.Split('/'))
				if (p.Length > 0)
					parts.Add(p);
			if (parts.Count == 0 || go.name != parts[parts.Count - 1])
				return false;
			Transform t = go.transform;
			for (int i = parts.Count - 2; i >= 0; i--)
			{
				t = t.parent;
				if (t == null || t.name != parts[i])
					return false;
			}
			return !rooted || t.parent == null;
		}

		#endregion

		#region Components and lifecycle

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
			{
				Debug.LogError("AddComponent asking for invalid type " + type);
				return null;
			}
			if (type == typeof(Transform))
				return go.transform;
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (go.FindComponent(req.m_Type0) == null)
					AddComponent(go, req.m_Type0);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = go;
			go.m_components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !go.m_isAsset)
			{
				s_behaviours.Add(mb);
				if (s_suspendLifecycle == 0 && go.IsLive)
					Wake(mb);
			}
			return c;
		}

		private static void Wake(MonoBehaviour mb)
		{
			if (!mb.m_awoken)
			{
				mb.m_awoken = true;
				Call(mb, LifecycleOf(mb.GetType()).Awake);
			}
			if (mb.m_enabled && !mb.m_onEnableCalled && !mb.m_destroyed && mb.m_gameObject.IsLive)
			{
				mb.m_onEnableCalled = true;
				Call(mb, LifecycleOf(mb.GetType()).OnEnable);
			}
		}

		private static void Disable(MonoBehaviour mb)
		{
			if (mb.m_onEnableCalled)
			{
				mb.m_onEnableCalled = false;
				Call(mb, LifecycleOf(mb.GetType()).OnDisable);
			}
		}

		internal static void OnHierarchyActiveChanged(GameObject go, bool wasLive)
		{
			bool now = go.IsLive;
			if (now == wasLive)
				return;
			if (now)
				ActivateTree(go);
			else
				DeactivateTree(go);
		}

		private static void ActivateTree(GameObject go)
		{
			if (!go.IsLive)
				return;
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.m_destroyed && go.IsLive)
					Wake(mb);
			}
			Transform t = go.transform;
			Transform[] children = new Transform[t.childCount];
			for (int i = 0; i < children.Length; i++)
				children[i] = t.GetChild(i);
			foreach (Transform child in children)
				if (child.gameObject.m_activeSelf)
					ActivateTree(child.gameObject);
		}

		private static void DeactivateTree(GameObject go)
		{
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.m_destroyed)
					Disable(mb);
			}
			Coroutines.StopAllOn(go);
			Transform t = go.transform;
			Transform[] children = new Transform[t.childCount];
			for (int i = 0; i < children.Length; i++)
				children[i] = t.GetChild(i);
			foreach (Transform child in children)
				if (child.gameObject.m_activeSelf)
					DeactivateTree(child.gameObject);
		}

		internal static void OnEnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || mb.m_gameObject == null || !mb.m_gameObject.IsLive || s_suspendLifecycle > 0)
				return;
			if (mb.m_enabled)
				Wake(mb);
			else
				Disable(mb);
		}

		private static Lifecycle LifecycleOf(Type type)
		{
			Lifecycle l;
			if (!s_lifecycle.TryGetValue(type, out l))
			{
				l = new Lifecycle
				{
					Awake = FindMethod(type, "Awake", 0),
					OnEnable = FindMethod(type, "OnEnable", 0),
					Start = FindMethod(type, "Start", 0),
					Update = FindMethod(type, "Update", 0),
					LateUpdate = FindMethod(type, "LateUpdate", 0),
					OnGUI = FindMethod(type, "OnGUI", 0),
					OnDisable = FindMethod(type, "OnDisable", 0),
					OnDestroy = FindMethod(type, "OnDestroy", 0)
				};
				s_lifecycle[type] = l;
			}
			return l;
		}

		private static MethodInfo FindMethod(Type type, string name, int parameterCount)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == parameterCount && !m.IsGenericMethodDefinition)
						return m;
			}
			return null;
		}

		private static object Call(object target, MethodInfo method, params object[] args)
		{
			if (method == null)
				return null;
			try
			{
				return method.Invoke(target, args.Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
		}

		// Calls a method by name with no argument or with value; wantResult returns what it returns.
		internal static object CallByName(MonoBehaviour target, string methodName, object value, bool wantResult)
		{
			MethodInfo m = FindMessageMethod(target.GetType(), methodName, value);
			if (m == null)
			{
				if (!wantResult)
					Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + methodName + " couldn't be called.");
				return null;
			}
			return Call(target, m, m.GetParameters().Length == 0 ? new object[0] : new[] { value });
		}

		private static MethodInfo FindMessageMethod(Type type, string methodName, object value)
		{
			MethodInfo none = FindMethod(type, methodName, 0);
			MethodInfo one = FindMethod(type, methodName, 1);
			if (one != null)
			{
				Type p = one.GetParameters()[0].ParameterType;
				bool fits = value == null ? !p.IsValueType : p.IsInstanceOfType(value);
				if (!fits)
					one = null;
			}
			if (value != null)
				return one ?? none;
			return none ?? one;
		}

		internal static bool SendMessageTo(GameObject go, string methodName, object value)
		{
			if (!go.IsLive)
				return false;
			bool received = false;
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_destroyed)
					continue;
				MethodInfo m = FindMessageMethod(mb.GetType(), methodName, value);
				if (m == null)
					continue;
				received = true;
				Call(mb, m, m.GetParameters().Length == 0 ? new object[0] : new[] { value });
			}
			return received;
		}

		#endregion

		#region Invoke

		/// <summary>A native plug-in's answer, which reaches the program on the next frame, not within the call that asked.</summary>
		internal static void AnswerNextFrame(Action answer)
		{
			s_pluginAnswers.Add(answer);
		}

		internal static void AddInvoke(MonoBehaviour target, string methodName, float time)
		{
			s_invokes.Add(new InvokeEntry { Target = target, Method = methodName, Due = Time.time + time, Frame = Time.frameCount });
		}

		internal static void CancelInvoke(MonoBehaviour target, string methodName)
		{
			s_invokes.RemoveAll(e => ReferenceEquals(e.Target, target) && (methodName == null || e.Method == methodName));
		}

		private static void RunInvokes()
		{
			foreach (InvokeEntry e in s_invokes.ToArray())
			{
				if (!s_invokes.Contains(e))
					continue;
				if (e.Target.m_destroyed)
				{
					s_invokes.Remove(e);
					continue;
				}
				if (Time.time < e.Due || Time.frameCount <= e.Frame)
					continue;
				s_invokes.Remove(e);
				CallByName(e.Target, e.Method, null, false);
			}
		}

		#endregion

		#region Destroy

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			s_destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		private static void RunDestroys()
		{
			List<KeyValuePair<Object, float>> due = new List<KeyValuePair<Object, float>>();
			for (int i = s_destroyQueue.Count - 1; i >= 0; i--)
			{
				if (s_destroyQueue[i].Value > Time.time)
					continue;
				due.Insert(0, s_destroyQueue[i]);
				s_destroyQueue.RemoveAt(i);
			}
			foreach (KeyValuePair<Object, float> entry in due)
				if (!entry.Key.m_destroyed)
					DestroyNow(entry.Key);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj is GameObject)
				DestroyGameObject((GameObject)obj);
			else if (obj is Component)
				DestroyComponent((Component)obj);
			else
				obj.m_destroyed = true;
		}

		private static void DestroyGameObject(GameObject go)
		{
			if (go.m_destroyed)
				return;
			if (go.IsLive)
				DeactivateTree(go);
			DestroyTree(go);
			go.transform.DetachFromParent();
		}

		private static void DestroyTree(GameObject go)
		{
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.m_destroyed && mb.m_awoken)
					Call(mb, LifecycleOf(mb.GetType()).OnDestroy);
			}
			foreach (Component c in go.m_components.ToArray())
				ForgetComponent(c);
			go.m_destroyed = true;
			s_gameObjects.RemoveAll(x => ReferenceEquals(x, go));
			Transform t = go.transform;
			for (int i = 0; i < t.childCount; i++)
				DestroyTree(t.GetChild(i).gameObject);
		}

		private static void DestroyComponent(Component c)
		{
			if (c is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted.");
				return;
			}
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				Disable(mb);
				if (mb.m_awoken)
					Call(mb, LifecycleOf(mb.GetType()).OnDestroy);
			}
			if (c.m_gameObject != null)
				c.m_gameObject.m_components.RemoveAll(x => ReferenceEquals(x, c));
			ForgetComponent(c);
		}

		private static void ForgetComponent(Component c)
		{
			c.m_destroyed = true;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null)
				return;
			s_behaviours.RemoveAll(x => ReferenceEquals(x, mb));
			Coroutines.StopAll(mb);
			CancelInvoke(mb, null);
		}

		#endregion

		#region Instantiate

		internal static Object Clone(Object original)
		{
			if (ReferenceEquals(original, null) || original.m_destroyed)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if (go == null && comp == null)
				return original.CloneAsset();
			GameObject source = go ?? comp.gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy;
			s_suspendLifecycle++;
			try
			{
				copy = CopyTree(source, map);
				copy.name = source.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
					if (pair.Key is Component && !(pair.Key is Transform))
						CopyFields((Component)pair.Key, (Component)pair.Value, map);
			}
			finally
			{
				s_suspendLifecycle--;
			}
			ActivateTree(copy);
			return go != null ? (Object)copy : map[comp];
		}

		private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.m_activeSelf = source.m_activeSelf;
			copy.m_isArt = source.m_isArt;
			copy.m_complete = source.m_complete;
			copy.layer = source.layer;
			copy.tag = source.tag;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.m_components)
			{
				if (c is Transform || c.m_destroyed)
					continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.m_gameObject = copy;
				copy.m_components.Add(cc);
				if (cc is MonoBehaviour)
					s_behaviours.Add((MonoBehaviour)cc);
				map[c] = cc;
			}
			for (int i = 0; i < source.transform.childCount; i++)
			{
				GameObject child = CopyTree(source.transform.GetChild(i).gameObject, map);
				child.transform.SetParent(copy.transform, false);
			}
			return copy;
		}

		// Copies what Unity serializes (public or [SerializeField] fields; every field of the engine's own stand-in types),
		// pointing references to objects inside the copied tree at their copies.
		private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			Behaviour b = from as Behaviour;
			if (b != null)
				((Behaviour)to).m_enabled = b.m_enabled;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool engineType = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!engineType && !IsSerialized(f))
						continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		internal static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized)
				return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
		}

		private static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals(o, null))
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : value;
			}
			Array array = value as Array;
			if (array != null && array.Rank == 1)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					copy.Add(CopyValue(item, map));
				return copy;
			}
			// A serializable class (e.g. an event delegate) is copied with what it holds, as its owner's value.
			if (value != null && !(value is Delegate) && value.GetType().IsClass && value.GetType().IsSerializable && value.GetType().Assembly != typeof(object).Assembly)
			{
				object copy = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(value.GetType());
				foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					f.SetValue(copy, CopyValue(f.GetValue(value), map));
				return copy;
			}
			return value;
		}

		#endregion

		#region Blank art

		// The engine's own stand-ins look things up as they are; only the program's lookups make blank art.
		private static bool IsStandIn(Assembly caller)
		{
			return caller == typeof(Object).Assembly;
		}

		// A child of blank art: blank art itself (an asset template's child is an asset too).
		internal static GameObject NewArtChild(string name, Transform parent)
		{
			bool asset = parent.gameObject.m_isAsset;
			if (asset)
				s_creatingAssets++;
			try
			{
				GameObject child = new GameObject(name);
				child.m_isArt = true;
				child.transform.SetParent(parent, false);
				return child;
			}
			finally
			{
				if (asset)
					s_creatingAssets--;
			}
		}

		// Blank art answers the program's Find of a child that is not there with a new blank child of that name.
		internal static Transform ArtChild(Transform parent, string name, Assembly caller)
		{
			if (!parent.gameObject.m_isArt || parent.gameObject.m_complete || IsStandIn(caller))
				return null;
			return NewArtChild(name, parent).transform;
		}

		// Blank art answers the program's GetComponent / GetComponentInChildren of a component that is not there with a
		// new blank one (of a concrete subclass for an abstract type or an interface), its null serialized fields filled
		// as for a scene root, then awake as AddComponent makes it.
		internal static Component ArtComponent(GameObject go, Type type, Assembly caller)
		{
			if (!go.m_isArt || go.m_destroyed || IsStandIn(caller))
				return null;
			Type concrete = type.IsAbstract || type.IsInterface ? ConcreteTypeFor(type) : type;
			if (concrete == null || !typeof(Component).IsAssignableFrom(concrete) || !IsStandInType(concrete))
				return null;
			Component c;
			s_suspendLifecycle++;
			try
			{
				c = AddComponent(go, concrete);
				if (c != null)
					FillPlaceholders(c, go.transform);
			}
			finally
			{
				s_suspendLifecycle--;
			}
			ActivateTree(go);
			return c;
		}

		// Blank art answers GetComponentInChildren of a component that is nowhere below with a new blank child carrying it
		// (named after its type), as art holds such a component on a child of the object that the program made.
		internal static Component ArtComponentInChild(GameObject go, Type type, Assembly caller)
		{
			if (!go.m_isArt || go.m_complete || go.m_destroyed || IsStandIn(caller))
				return null;
			Type concrete = type.IsAbstract || type.IsInterface ? ConcreteTypeFor(type) : type;
			if (concrete == null || !typeof(Component).IsAssignableFrom(concrete) || !IsStandInType(concrete))
				return null;
			return ArtComponent(NewArtChild(concrete.Name, go.transform), concrete, caller);
		}

		#endregion

		#region Assets

		// While set, new game objects are asset templates: in no scene, never live.
		internal static bool CreatingAssets { get { return s_creatingAssets > 0; } }

		// A blank asset of a type: made by its constructor without arguments, or, where it has none, without constructors.
		internal static Object NewBlankAsset(Type type)
		{
			if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				return (Object)Activator.CreateInstance(type, true);
			Object blank = (Object)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(type);
			blank.AssignInstanceId();
			return blank;
		}

		#endregion

		#region Scenes

		internal static Scene ActiveScene { get { return s_activeScene; } }

		private static void LogUnknownScene(string sceneName)
		{
			Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
		}

		internal static bool HasScene(string sceneName)
		{
			return sceneName != null && s_sceneTable.ContainsKey(sceneName);
		}

		internal static AsyncOperation RequestLoad(string sceneName, LoadSceneMode mode)
		{
			if (!HasScene(sceneName))
			{
				LogUnknownScene(sceneName);
				return null;
			}
			PendingLoad load = new PendingLoad { Name = sceneName, Mode = mode, Operation = new AsyncOperation() };
			s_pendingLoads.Add(load);
			return load.Operation;
		}

		private static void RunSceneLoads()
		{
			foreach (PendingLoad load in s_pendingLoads.ToArray())
			{
				s_pendingLoads.Remove(load);
				DoLoad(load);
			}
		}

		private static void DoLoad(PendingLoad load)
		{
			SceneEntry entry = s_sceneTable[load.Name];
			if (load.Mode == LoadSceneMode.Single)
			{
				foreach (GameObject go in s_gameObjects.ToArray())
				{
					if (go.m_destroyed || go.transform.parent != null || go.m_sceneHandle == DontDestroyOnLoadScene)
						continue;
					DestroyGameObject(go);
				}
			}
			Scene scene = new Scene(s_nextSceneHandle++, load.Name);
			if (load.Mode == LoadSceneMode.Single)
				s_activeScene = scene;
			BuildScene(scene, entry);
			load.Operation.m_isDone = true;
		}

		private static void BuildScene(Scene scene, SceneEntry entry)
		{
			List<GameObject> roots;
			s_creationScene = scene.handle;
			s_suspendLifecycle++;
			try
			{
				Layout layout = Layout.ForScene(scene.name);
				List<Component> behaviours = new List<Component>();
				if (layout != null)
				{
					roots = layout.BuildScene(entry.RootName, entry.Behaviours);
					foreach (Component c in layout.Components())
						FillPlaceholders(c, c.transform);
				}
				else
				{
					GameObject root = new GameObject(entry.RootName);
					root.m_isArt = true;
					roots = new List<GameObject> { root };
					foreach (Type type in entry.Behaviours)
					{
						Component c = AddComponent(root, type);
						if (c != null)
							behaviours.Add(c);
					}
					foreach (Component c in behaviours)
						FillPlaceholders(c, root.transform);
				}
			}
			finally
			{
				s_suspendLifecycle--;
				s_creationScene = null;
			}
			foreach (GameObject root in roots)
				ActivateTree(root);
		}

		// A scene's (or blank art's) component gets what the engine would have read from the scene: for each null
		// serialized field, an empty array, list or string, or, for an engine-object type of the stand-ins (never one of
		// the program's own behaviours, which only a layout or the scene table places), the object's own component of
		// that type (not its Transform) or else a blank placeholder (a child object named after the field, carrying the
		// component, of a concrete subclass for an abstract type, its own null fields filled the same way).
		internal static void FillPlaceholders(Component owner, Transform parent)
		{
			FillPlaceholders(owner, parent, new List<Type>());
		}

		private static void FillPlaceholders(Component owner, Transform parent, List<Type> filling)
		{
			filling.Add(owner.GetType());
			for (Type t = owner.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!IsSerialized(f) || f.GetValue(owner) != null)
						continue;
					Type ft = f.FieldType;
					if (ft.IsArray)
					{
						f.SetValue(owner, Array.CreateInstance(ft.GetElementType(), 0));
						continue;
					}
					if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
					{
						f.SetValue(owner, Activator.CreateInstance(ft));
						continue;
					}
					if (ft == typeof(string))
					{
						f.SetValue(owner, "");
						continue;
					}
					if (!typeof(Object).IsAssignableFrom(ft) || f.IsDefined(typeof(HideInInspector), true))
						continue;
					Object placeholder = typeof(Component).IsAssignableFrom(ft) && ft != typeof(Transform) ? owner.gameObject.FindComponent(ft) : null;
					if (placeholder == null && ft.IsAbstract)
						ft = ConcreteTypeFor(ft);
					if (placeholder == null && ft != null && IsStandInType(ft) && !filling.Contains(ft))
					{
						if (ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft))
						{
							GameObject child = NewArtChild(f.Name, parent);
							if (ft == typeof(GameObject))
								placeholder = child;
							else
							{
								Component c = AddComponent(child, ft);
								if (c != null)
									FillPlaceholders(c, child.transform, filling);
								placeholder = c;
							}
						}
						else
						{
							placeholder = NewBlankAsset(ft);
							placeholder.name = f.Name;
						}
					}
					f.SetValue(owner, placeholder);
				}
			}
			filling.RemoveAt(filling.Count - 1);
		}

		// The engine's and the outside libraries' types, which blank art may make; not the program's own.
		private static bool IsStandInType(Type type)
		{
			return type.Assembly == typeof(Object).Assembly;
		}

		// A scene holds some concrete engine object where a field or a lookup names an abstract type or an interface: the
		// nearest one, from the type's own assembly if it has one, and among those the one that most other types build on
		// (e.g. UIWidget for UIRect).
		private static Type ConcreteTypeFor(Type abstractType)
		{
			Type found;
			if (s_concreteTypes.TryGetValue(abstractType, out found))
				return found;
			List<Type> all = new List<Type>();
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				try
				{
					all.AddRange(assembly.GetTypes());
				}
				catch (ReflectionTypeLoadException e)
				{
					foreach (Type t in e.Types)
						if (t != null)
							all.Add(t);
				}
			}
			int bestScore = int.MaxValue, bestUsers = -1;
			foreach (Type t in all)
			{
				if (t.IsAbstract || t.IsGenericTypeDefinition || !abstractType.IsAssignableFrom(t) || !typeof(Object).IsAssignableFrom(t))
					continue;
				int depth = 0;
				for (Type b = t.BaseType; b != null && abstractType.IsAssignableFrom(b); b = b.BaseType)
					depth++;
				int score = (t.Assembly == abstractType.Assembly ? 0 : 1000) + depth;
				int users = all.FindAll(u => u != t && t.IsAssignableFrom(u)).Count;
				if (score < bestScore || (score == bestScore && (users > bestUsers || (users == bestUsers && string.CompareOrdinal(t.FullName, found.FullName) < 0))))
				{
					found = t;
					bestScore = score;
					bestUsers = users;
				}
			}
			s_concreteTypes[abstractType] = found;
			return found;
		}

		#endregion
	}
}
