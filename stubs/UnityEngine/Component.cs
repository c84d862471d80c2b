// Stand-in for the Unity engine: components and behaviours.
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject { get { return m_gameObject; } }

		public Transform transform { get { return m_gameObject == null ? null : m_gameObject.transform; } }

		public override string name
		{
			get { return m_gameObject == null ? base.name : m_gameObject.name; }
			set { if (m_gameObject == null) base.name = value; else m_gameObject.name = value; }
		}

		/// <summary>
		/// Unity 5 marks this shortcut obsolete and throws there, but this stub looks up the
		/// object's Camera instead.
		/// </summary>
		public Camera camera { get { return (Camera)m_gameObject.FindComponent(typeof(Camera)); } }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public T GetComponent<T>()
		{
			Component c = m_gameObject.GetComponentFor(typeof(T), Assembly.GetCallingAssembly());
			return c == null ? default(T) : (T)(object)c;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public T GetComponentInChildren<T>()
		{
			Component c = m_gameObject.GetComponentInChildrenFor(typeof(T), false, Assembly.GetCallingAssembly());
			return c == null ? default(T) : (T)(object)c;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Component GetComponentInChildren(Type type)
		{
			return m_gameObject.GetComponentInChildrenFor(type, false, Assembly.GetCallingAssembly());
		}

		public T[] GetComponentsInChildren<T>() { return m_gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value)
					return;
				m_enabled = value;
				EngineLoop.OnEnabledChanged(this);
			}
		}
	}
}
