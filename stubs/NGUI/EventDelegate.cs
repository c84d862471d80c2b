// Stand-in for the NGUI widget library: event delegates that call a callback or a method found by name.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	/// <summary>
	/// A fixed argument handed to the target method when the delegate runs.
	/// </summary>
	[Serializable]
	public class Parameter
	{
		public object value;

		public Parameter(object val) { value = val; }
	}

	Callback mCallback;
	MonoBehaviour mTarget;
	MethodInfo mMethod;
	Parameter[] mParameters;

	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		if (target != null && !string.IsNullOrEmpty(methodName))
		{
			for (Type t = target.GetType(); t != null && mMethod == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == methodName) { mMethod = m; break; }
				}
			}
		}
		if (mMethod == null)
			Debug.LogError("Could not find method '" + methodName + "' on " + (target != null ? target.GetType().ToString() : "null"));
		mParameters = new Parameter[mMethod != null ? mMethod.GetParameters().Length : 0];
	}

	/// <summary>
	/// One slot per parameter of the target method, in order; empty for a callback.
	/// </summary>
	public Parameter[] parameters { get { return mParameters; } }

	/// <summary>
	/// Runs the callback, or the target method with the parameters' values. A destroyed target is skipped.
	/// </summary>
	public bool Execute()
	{
		if (mCallback != null)
		{
			mCallback();
			return true;
		}
		if (mMethod == null || mTarget == null) return false;

		ParameterInfo[] infos = mMethod.GetParameters();
		object[] args = new object[infos.Length];
		for (int i = 0; i < infos.Length; i++)
		{
			object v = mParameters[i] != null ? mParameters[i].value : null;
			if (v == null && infos[i].ParameterType.IsValueType) v = Activator.CreateInstance(infos[i].ParameterType);
			args[i] = v;
		}
		try
		{
			mMethod.Invoke(mTarget, args);
		}
		catch (TargetInvocationException e)
		{
			ExceptionDispatchInfo.Capture(e.InnerException).Throw();
		}
		return true;
	}

	/// <summary>
	/// Runs every delegate of the list in order; the list may change while it runs.
	/// </summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate del in list.ToArray())
		{
			if (del != null) del.Execute();
		}
	}
}
