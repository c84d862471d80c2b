/*
 * Decides whether a connection may go or stay online by counting server errors that have one
 * chosen status. A matching ServerError raises the count. A CommandExecution that isn't Finished
 * resets the count unless an error is pending, and a Finished one clears the pending flag. Past
 * the limit, events are no longer read until OnSwitchToOnline resets the count.
 */
using System;

using Brimenex.Events;
using Brimenex.Servercomm;

using ValleRia.Events;

namespace Brimenex.ConnectionMode
{
	public class ErrorCounter : IConnectionAvailability
	{
		private DateTime m_switchedAt;
		private TimeSpan m_allowAfter;
		private ServerResponseStatus m_error;
		private int m_maxCount;
		private int m_count;
		private bool m_haveError;

		public ErrorCounter(int _count, ServerResponseStatus _error) :
			this(_count, _error, TimeSpan.MaxValue)
		{
		}

		public ErrorCounter(int _count, ServerResponseStatus _error, TimeSpan _allowAfter)
		{
			m_error = _error;
			// Stored as one less than the allowed count, so the _count-th match trips "m_count >
			// m_maxCount". For example, _count 3 gives 2, and the third matching error makes
			// m_count 3. A _count of 0 or less behaves like 1.
			m_maxCount = _count >= 1 ? _count-1 : 0;
			m_count = 0;
			m_allowAfter = _allowAfter;
			m_haveError = false;
		}

		public bool ShouldSwitchToOnline(Event _ev)
		{
			if(m_count > m_maxCount)
			{
				// m_switchedAt is set only by OnSwitchToOffline. With the two-argument constructor
				// the wait is TimeSpan.MaxValue, which no DateTime difference exceeds.
				if(DateTime.Now - m_switchedAt > m_allowAfter)
				{
					return true;
				}
				return false;
			}

			switch(_ev.type)
			{
				case ServerError.EVENT_ID:
					ServerError error = _ev as ServerError;
					ServerResponseStatus errorStatus = error.ServerResponse.Status;
					if(errorStatus == m_error)
					{
						m_count++;
					}
					m_haveError = true;
					break;
				case CommandExecution.EVENT_ID:
					CommandExecution cmd = _ev as CommandExecution;
					if(cmd.CommandStatus == CommandExecution.Status.Finished)
					{
						m_haveError = false;
					}
					else if(!m_haveError)
					{
						m_count = 0;
					}
					break;
			}

			return m_count <= m_maxCount;
		}

		public void OnSwitchToOffline()
		{
			if(m_count > m_maxCount)
			{
				m_switchedAt = DateTime.Now;
			}
		}

		public void OnSwitchToOnline()
		{
			m_count = 0;
		}

		public ServerResponseStatus ResponseStatus { get { return m_error; } }

		public override string ToString()
		{
			// This is the seconds left of the wait, not the time elapsed, clamped at zero.
			double elapsed = m_allowAfter.TotalSeconds - (DateTime.Now - m_switchedAt).TotalSeconds;
			if(elapsed < 0)
			{
				elapsed = 0;
			}
			return string.Format("[ErrorCounter " +
				"Error={0} Count={1} MaxCount={2} AllowAfter={3}sec]", new object[] {
				m_error, m_count, m_maxCount, elapsed });
		}
	}
}
