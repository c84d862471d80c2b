// Stand-in for the Unity engine: the transform tree (parent, children, local position/rotation/scale); Find under blank art makes the missing child.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		private Transform m_parent;
		private readonly List<Transform> m_children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		internal Transform()
		{
		}

		public Transform parent
		{
			get { return m_parent; }
			set { SetParent(value, true); }
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.m_parent != null)
					t = t.m_parent;
				return t;
			}
		}

		public int childCount { get { return m_children.Count; } }

		public Transform GetChild(int index)
		{
			// An index out of range throws the list's ArgumentOutOfRangeException here, unlike
			// Unity, which throws a UnityException saying the child is out of bounds.
			return m_children[index];
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, m_parent))
				return;
			Vector3 worldPos = position;
			Quaternion worldRot = rotation;
			Vector3 worldScale = lossyScale;
			bool was = gameObject.IsLive;
			if (m_parent != null)
				m_parent.m_children.RemoveAll(x => ReferenceEquals(x, this));
			m_parent = p;
			if (p != null)
				p.m_children.Add(this);
			if (worldPositionStays)
			{
				position = worldPos;
				rotation = worldRot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
			}
			EngineLoop.OnHierarchyActiveChanged(gameObject, was);
		}

		internal void DetachFromParent()
		{
			if (m_parent != null)
				m_parent.m_children.RemoveAll(x => ReferenceEquals(x, this));
			m_parent = null;
		}

		private static float Div(float a, float b)
		{
			return b == 0f ? a : a / b;
		}

		public Vector3 position
		{
			get { return m_parent == null ? localPosition : m_parent.TransformPoint(localPosition); }
			set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
			set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale
		{
			get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); }
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
			return m_parent == null ? local : m_parent.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (m_parent != null)
				p = m_parent.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRotation) * (p - localPosition);
			Vector3 s = localScale;
			return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
		}

		public void Rotate(Vector3 eulers)
		{
			localRotation = localRotation * Quaternion.Euler(eulers);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			Rotate(new Vector3(xAngle, yAngle, zAngle));
		}

		public void Rotate(Vector3 axis, float angle)
		{
			localRotation = localRotation * Quaternion.AngleAxis(angle, axis.normalized);
		}

		/// <summary>Finds a child by name, or by a path of names ("a/b/c") down the tree; inactive children count.
		/// Under blank art, a child that the program asks for and is not there is made (see EngineLoop.ArtChild).</summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Transform Find(string name)
		{
			return FindFor(name, Assembly.GetCallingAssembly());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Transform FindChild(string name)
		{
			return FindFor(name, Assembly.GetCallingAssembly());
		}

		internal Transform FindFor(string name, Assembly caller)
		{
			if (name == null)
				return null;
			Transform current = this;
			foreach (string part in name.Split('/'))
			{
				if (part.Length == 0)
					continue;
				Transform next = null;
				foreach (Transform child in current.m_children)
				{
					if (child.name == part)
					{
						next = child;
						break;
					}
				}
				if (next == null)
					next = EngineLoop.ArtChild(current, part, caller);
				if (next == null)
					return null;
				current = next;
			}
			return current;
		}

		public void SetSiblingIndex(int index)
		{
			// A transform with no parent is left where it is here, unlike Unity, which reorders
			// root objects in the scene.
			if (m_parent == null)
				return;
			List<Transform> siblings = m_parent.m_children;
			siblings.RemoveAll(x => ReferenceEquals(x, this));
			if (index < 0) index = 0;
			if (index > siblings.Count) index = siblings.Count;
			siblings.Insert(index, this);
		}

		public IEnumerator GetEnumerator()
		{
			return new ChildEnumerator(this);
		}

		private sealed class ChildEnumerator : IEnumerator
		{
			private readonly Transform m_outer;
			private int m_index = -1;

			public ChildEnumerator(Transform outer)
			{
				m_outer = outer;
			}

			public object Current { get { return m_outer.GetChild(m_index); } }

			public bool MoveNext()
			{
				return ++m_index < m_outer.childCount;
			}

			public void Reset()
			{
				m_index = -1;
			}
		}
	}
}
