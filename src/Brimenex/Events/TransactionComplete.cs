/*
 * Event reporting a finished transaction. It bundles the user-state and metrics events with the
 * transaction results and derives success, whether state changed, and the requested main resource.
 * Null results give false or null instead of an exception.
 */
using System;
using Brimenex.Core;
using Brimenex.Transactions;
using Brimenex.GameMetrics;

using ValleRia.Events;
using System.Runtime.CompilerServices;

namespace Brimenex.Events
{
	public class TransactionComplete : Event
	{
		public const string EVENT_ID = "TransactionComplete";

		private UserStateChange m_stateEvent;
		private GameMetricsUpdate m_metricsEvent;
		private TransactionResults m_results;
		
		public TransactionComplete(UserStateChange _stateEvent, GameMetricsUpdate _metricsEvent, TransactionResults _results) : base(EVENT_ID)
		{
			m_stateEvent = _stateEvent;
			m_metricsEvent = _metricsEvent;
			m_results = _results;
		}
		
		public UserStateChange StateChangeEvent { get { return m_stateEvent; } }
		public GameMetricsUpdate MetricsChangeEvent { get { return m_metricsEvent; } }
		public TransactionResults Results { get { return m_results; } }
		/// <summary>
		/// Needs both results and their own Success flag; null results count as failure.
		/// </summary>
		public bool Success { get { return m_results != null && m_results.Success; } }

		public bool MatchesTransactionRule( string _transactionRule )
		{
			if( Results != null && Results.TransactionParams != null )
			{
				string ourRule = Results.TransactionParams.rule;
				
				// Plain string equality, so a null rule matches only a null argument.
				return ourRule == _transactionRule;
			}
			
			return false;
		}
		
		public bool UserStateWasModified
		{
			get
			{
				return m_results != null && !m_results.DiffState.IsEmpty();
			}
		}
		
		public bool ResourceWasAdded(string _resourceID)
		{
			if (m_results == null)
			{
				return false;
			}
			// Only a count above zero in the diff state counts as added; zero or less returns
			// false.
			return m_results.DiffState.GetResourceCount(_resourceID) > 0;
		}

		public bool MainResourceWasAdded()
		{
			// Passes whatever MainResourceID yields, including null.
			return ResourceWasAdded(MainResourceID);
		}

		public string MainResourceID
		{
			get
			{
				try
				{
					// First entry of the requested resource list. Null results, null params, a
					// null list or an empty list all throw here and end in null.
					return Results.TransactionParams.resourceList[0];
				}
				catch(Exception)
				{
					return null;
				}
			}
		}

		public override string ToString()
		{			
			return string.Format("[TransactionComplete: StateChangeEvent={0}, MetricsChangeEvent={1}, Results={2}, Success={3}, UserStateWasModified={4}, MainResourceID={5}]",
			                     StateChangeEvent, MetricsChangeEvent, Results, Success, UserStateWasModified, MainResourceID);
		}
	}
}
