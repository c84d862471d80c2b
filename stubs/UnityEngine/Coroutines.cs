// Stand-in for the Unity engine: coroutines and the things they wait on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_owner;
		internal readonly string m_methodName;
		internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		internal bool m_finished;
		internal object m_wait;
		internal int m_yieldFrame;
		internal float m_resumeTime;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			m_owner = owner;
			m_methodName = methodName;
			m_stack.Push(routine);
		}
	}

	/// <summary>
	/// Only isDone is offered here, whereas Unity's AsyncOperation also has progress, priority and
	/// allowSceneActivation.
	/// </summary>
	public class AsyncOperation : YieldInstruction
	{
		internal bool m_isDone;
		internal int m_doneAfterFrame = int.MaxValue;

		public bool isDone
		{
			get { return m_isDone || Time.frameCount > m_doneAfterFrame; }
		}

	}

	public class ResourceRequest : AsyncOperation
	{
		internal Object m_asset;

		public Object asset { get { return m_asset; } }
	}

	// Runs the coroutines of all behaviours, frame by frame.
	internal static class Coroutines
	{
		private static readonly List<Coroutine> s_running = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine(owner, routine, methodName);
			if (owner.gameObject == null || !owner.gameObject.IsLive)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				c.m_finished = true;
				return c;
			}
			s_running.Add(c);
			Advance(c);
			return c;
		}

		// Runs the coroutine until it yields something to wait on, or ends.
		private static void Advance(Coroutine c)
		{
			while (!c.m_finished)
			{
				IEnumerator top = c.m_stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					Finish(c);
					return;
				}
				if (c.m_finished)
					return;
				if (!moved)
				{
					c.m_stack.Pop();
					if (c.m_stack.Count == 0)
					{
						Finish(c);
						return;
					}
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator)
				{
					c.m_stack.Push((IEnumerator)y);
					continue;
				}
				c.m_wait = y;
				c.m_yieldFrame = Time.frameCount;
				WaitForSeconds wfs = y as WaitForSeconds;
				if (wfs != null)
					c.m_resumeTime = Time.time + wfs.m_Seconds;
				return;
			}
		}

		private static void Finish(Coroutine c)
		{
			c.m_finished = true;
			c.m_stack.Clear();
			c.m_wait = null;
		}

		private static bool Ready(Coroutine c, bool endOfFrame)
		{
			if (c.m_wait is WaitForEndOfFrame)
				return endOfFrame;
			if (endOfFrame || Time.frameCount <= c.m_yieldFrame)
				return false;
			if (c.m_wait is WaitForSeconds)
				return Time.time >= c.m_resumeTime;
			if (c.m_wait is Coroutine)
				return ((Coroutine)c.m_wait).m_finished;
			if (c.m_wait is AsyncOperation)
				return ((AsyncOperation)c.m_wait).isDone;
			return true;
		}

		internal static void RunFrame(bool endOfFrame)
		{
			foreach (Coroutine c in s_running.ToArray())
			{
				if (c.m_finished)
					continue;
				if (c.m_owner.m_destroyed || !c.m_owner.gameObject.IsLive)
				{
					Finish(c);
					continue;
				}
				if (Ready(c, endOfFrame))
					Advance(c);
			}
			s_running.RemoveAll(c => c.m_finished);
		}

		internal static void Stop(MonoBehaviour owner, Coroutine routine)
		{
			if (!ReferenceEquals(routine, null) && ReferenceEquals(routine.m_owner, owner))
				Finish(routine);
		}

		internal static void Stop(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine c in s_running)
				if (ReferenceEquals(c.m_owner, owner) && c.m_methodName == methodName)
					Finish(c);
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine c in s_running)
				if (ReferenceEquals(c.m_owner, owner))
					Finish(c);
		}

		internal static void StopAllOn(GameObject go)
		{
			foreach (Coroutine c in s_running)
				if (ReferenceEquals(c.m_owner.m_gameObject, go))
					Finish(c);
		}

		internal static void Clear()
		{
			foreach (Coroutine c in s_running)
				Finish(c);
			s_running.Clear();
		}
	}
}
