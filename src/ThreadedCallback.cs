/*
 * Wraps a delegate and up to three stored arguments as ThreadedJob subclasses, calling the
 * delegate from ThreadFunction with the argument fields as they are when it runs. A null callback
 * throws there.
 */
using System;

public class ThreadedCallback : ThreadedJob
{
	public Action callback;
	
	protected override void ThreadFunction()
	{
		callback();
	}
	
	/// <summary>
	/// Only the non-generic variant overrides OnFinished, and it leaves it empty.
	/// </summary>
	protected override void OnFinished()
	{
	}

}

public class ThreadedCallback<T> : ThreadedJob
{
	public Action<T> callback;
	public T param1;
	
	protected override void ThreadFunction()
	{
		callback(param1);
	}
}


public class ThreadedCallback<T, K> : ThreadedJob
{
	public Action<T, K> callback;
	public T param1;
	public K param2;
	
	protected override void ThreadFunction()
	{
		callback(param1, param2);
	}
}

public class ThreadedCallback<T, K, S> : ThreadedJob
{
	public Action<T, K, S> callback;
	public T param1;
	public K param2;
	public S param3;
	
	protected override void ThreadFunction()
	{
		callback(param1, param2, param3);
	}
}
