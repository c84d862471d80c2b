/*
 * Extension methods on Transform for three jobs: listing direct children, optionally sorted by
 * name or by local x, y or z position; finding components in the subtree sorted the same way; and
 * destroying all children. The sorted variants build on GetChildren or GetComponentsInChildren
 * plus LINQ OrderBy, which is a stable sort, so items with equal keys keep their hierarchy order.
 * Each call returns a new List that later hierarchy changes do not alter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


namespace ValleRia.Unity.NGUI
{
	
	public static class NGUIExtensions
	{
		/// <summary>
		/// Copies children by index from 0 to childCount-1, which gives sibling order. It takes
		/// only direct children, not grandchildren.
		/// </summary>
		public static List<Transform> GetChildren(this Transform _transform)
		{
			var count = _transform.childCount;
			var children = new Transform[count];
			for (var i = 0; i < count; i++)
			{
				children[i] = _transform.GetChild(i);
			}
			return children.ToList();
		}

		public static List<Transform> GetChildrenOrdered<TKey>(this Transform _transform, Func<Transform, TKey> _keySelector)
		{
			return GetChildren(_transform).OrderBy(_keySelector).ToList();
		}

		public static List<Transform> GetChildrenOrdered<TKey>(this Transform _transform, Func<Transform, TKey> _keySelector, IComparer<TKey> _comparer)
		{
			return GetChildren(_transform).OrderBy(_keySelector, _comparer).ToList();
		}

		public static List<Transform> GetChildrenOrderedByName(this Transform _transform)
		{
			return GetChildrenOrdered(_transform, TransformNameSelector);
		}

		public static List<Transform> GetChildrenOrderedByLocalX(this Transform _transform)
		{
			return GetChildrenOrdered(_transform, TransformLocalXSelector);
		}

		public static List<Transform> GetChildrenOrderedByLocalY(this Transform _transform)
		{
			return GetChildrenOrdered(_transform, TransformLocalYSelector);
		}

		public static List<Transform> GetChildrenOrderedByLocalZ(this Transform _transform)
		{
			return GetChildrenOrdered(_transform, TransformLocalZSelector);
		}

		public static void DestroyAllChildren(this Transform _transform)
		{
			// Removes child 0 again and again until childCount reaches zero. The loop ends only if
			// each NGUITools.Destroy call takes the child out of the hierarchy at once, so that
			// childCount drops.
			while (_transform.childCount > 0)
			{
				NGUITools.Destroy(_transform.GetChild(0).gameObject);
			}
		}

		/// <summary>
		/// GetComponentsInChildren also searches the transform's own GameObject and all deeper
		/// descendants, and with no argument it skips inactive objects.
		/// </summary>
		public static List<TSource> GetComponentsInChildrenOrdered<TSource, TKey>(this Transform _transform, Func<TSource, TKey> _keySelector) where TSource : MonoBehaviour
		{
			return _transform.GetComponentsInChildren<TSource>().OrderBy(_keySelector).ToList();
		}

		public static List<TSource> GetComponentsInChildrenOrderedByName<TSource>(this Transform _transform) where TSource : MonoBehaviour
		{
			return GetComponentsInChildrenOrdered<TSource, string>(_transform, (TSource item) => { return item.name; });
		}

		public static List<TSource> GetComponentsInChildrenOrderedByLocalX<TSource>(this Transform _transform) where TSource : MonoBehaviour
		{
			return GetComponentsInChildrenOrdered<TSource, float>(_transform, (TSource item) => { return item.transform.localPosition.x; });
		}

		/// <summary>
		/// Each read returns a new delegate. Names sort with the default string comparer, which
		/// compares by culture.
		/// </summary>
		public static Func<Transform, string> TransformNameSelector
		{
			get { return (Transform item) => { return item.name; }; }
		}

		public static Func<Transform, float> TransformLocalXSelector
		{
			get { return (Transform item) => { return item.localPosition.x; }; }
		}

		public static Func<Transform, float> TransformLocalYSelector
		{
			get { return (Transform item) => { return item.localPosition.y; }; }
		}

		public static Func<Transform, float> TransformLocalZSelector
		{
			get { return (Transform item) => { return item.localPosition.z; }; }
		}
	}
}
