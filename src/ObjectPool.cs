using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps unused game objects inactive under one parent and hands them out again.
/// </summary>
public class ObjectPool
{
	private Transform m_parent;
	private Stack<GameObject> m_pooled = new Stack<GameObject>();

	public ObjectPool(Transform _parent)
	{
		m_parent = _parent;
	}

	public void PoolObject(GameObject _object)
	{
		_object.SetActive(false);
		_object.transform.parent = m_parent;
		m_pooled.Push(_object);
	}

	/// <summary>
	/// A pooled object, made active again, or a new one from _create when the pool is empty.
	/// </summary>
	public GameObject GetObject(Func<GameObject> _create)
	{
		if (m_pooled.Count == 0)
		{
			return _create();
		}
		GameObject pooled = m_pooled.Pop();
		pooled.SetActive(true);
		return pooled;
	}

	public void Clean()
	{
		while (m_pooled.Count > 0)
		{
			UnityEngine.Object.Destroy(m_pooled.Pop());
		}
	}
}
