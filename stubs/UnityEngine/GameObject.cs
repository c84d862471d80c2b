// Stand-in for the Unity engine: game objects and their components; the objects of scenes and prefabs are blank art that makes the children and components asked of it.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true;
		internal bool m_isAsset;
		// Blank art: stands for an object of the engine's scenes and prefabs, whose content is not here.
		internal bool m_isArt;
		// Set by a layout ("complete = true"): its children are the listed ones, and blank art makes no other under it.
		internal bool m_complete;
		internal int m_sceneHandle;
		private readonly Transform m_transform;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, EngineLoop.CreatingAssets)
		{
		}

		internal GameObject(string name, bool isAsset)
		{
			this.name = name;
			m_isAsset = isAsset;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			if (!isAsset)
				EngineLoop.Register(this);
		}

		public Transform transform { get { return m_transform; } }

		public GameObject gameObject { get { return this; } }

		public int layer { get; set; }

		/// <summary>
		/// Any string is kept here, while Unity throws for a tag that is not defined in its tag
		/// list.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		public bool activeSelf { get { return m_activeSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				if (!m_activeSelf)
					return false;
				Transform p = m_transform.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		// Live: in a scene (not an asset template), active, not destroyed.
		internal bool IsLive { get { return !m_isAsset && !m_destroyed && activeInHierarchy; } }

		public void SetActive(bool value)
		{
			if (m_activeSelf == value)
				return;
			bool was = IsLive;
			m_activeSelf = value;
			EngineLoop.OnHierarchyActiveChanged(this, was);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			return EngineLoop.AddComponent(this, componentType);
		}

		// The program's lookups (not the stand-ins' own) on blank art find what they ask for: see EngineLoop.ArtComponent.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public T GetComponent<T>()
		{
			Component c = GetComponentFor(typeof(T), Assembly.GetCallingAssembly());
			return c == null ? default(T) : (T)(object)c;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Component GetComponent(Type type)
		{
			return GetComponentFor(type, Assembly.GetCallingAssembly());
		}

		internal Component GetComponentFor(Type type, Assembly caller)
		{
			return FindComponent(type) ?? EngineLoop.ArtComponent(this, type, caller);
		}

		internal Component FindComponent(Type type)
		{
			foreach (Component c in m_components)
				if (type.IsInstanceOfType(c) && !c.m_destroyed)
					return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			return ToArray<T>(GetComponents(typeof(T)));
		}

		public Component[] GetComponents(Type type)
		{
			List<Component> result = new List<Component>();
			foreach (Component c in m_components)
				if (type.IsInstanceOfType(c) && !c.m_destroyed)
					result.Add(c);
			return result.ToArray();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public T GetComponentInChildren<T>()
		{
			Component c = GetComponentInChildrenFor(typeof(T), false, Assembly.GetCallingAssembly());
			return c == null ? default(T) : (T)(object)c;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Component GetComponentInChildren(Type type)
		{
			return GetComponentInChildrenFor(type, false, Assembly.GetCallingAssembly());
		}

		internal Component GetComponentInChildrenFor(Type type, bool includeInactive, Assembly caller)
		{
			return FindInChildren(type, includeInactive) ?? EngineLoop.ArtComponentInChild(this, type, caller);
		}

		private Component FindInChildren(Type type, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy)
				return null;
			Component own = FindComponent(type);
			if (own != null)
				return own;
			for (int i = 0; i < m_transform.childCount; i++)
			{
				Component c = m_transform.GetChild(i).gameObject.FindInChildren(type, includeInactive);
				if (c != null)
					return c;
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return ToArray<T>(GetComponentsInChildren(typeof(T), includeInactive));
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> result = new List<Component>();
			CollectInChildren(type, includeInactive, result);
			return result.ToArray();
		}

		private void CollectInChildren(Type type, bool includeInactive, List<Component> result)
		{
			if (!includeInactive && !activeInHierarchy)
				return;
			result.AddRange(GetComponents(type));
			for (int i = 0; i < m_transform.childCount; i++)
				m_transform.GetChild(i).gameObject.CollectInChildren(type, includeInactive, result);
		}

		private static T[] ToArray<T>(Component[] components)
		{
			T[] result = new T[components.Length];
			for (int i = 0; i < components.Length; i++)
				result[i] = (T)(object)components[i];
			return result;
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = EngineLoop.SendMessageTo(this, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static GameObject Find(string name)
		{
			return EngineLoop.FindGameObject(name, Assembly.GetCallingAssembly());
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}
}
