using System;

using ValleRia.Logging;
using ValleRia.StlAbstraction;

/// <summary>
/// A job run once on a worker thread: Start runs ThreadFunction there, then OnFinished and the
/// completion action; IsDone turns true when all of that is over (also when it threw).
/// </summary>
public abstract class ThreadedJob
{
	private readonly object m_lock = new object();
	private bool m_isDone;
	private Action m_onComplete;
	private IThread m_thread;

	public ThreadedJob(Action _onComplete = null)
	{
		m_onComplete = _onComplete;
	}

	public bool IsDone
	{
		get { lock (m_lock) { return m_isDone; } }
	}

	public void Start()
	{
		m_thread = ValleRia.StlAbstraction.Thread.Create(Run);
		m_thread.Start();
	}

	protected abstract void ThreadFunction();

	protected virtual void OnFinished()
	{
	}

	private void Run(IThread _thisThread)
	{
		try
		{
			ThreadFunction();
			OnFinished();
			if (m_onComplete != null)
			{
				m_onComplete.Invoke();
			}
		}
		catch (Exception e)
		{
			Logger.Error("ThreadedJob " + this + " failed: " + e);
		}
		finally
		{
			lock (m_lock) { m_isDone = true; }
		}
	}
}
