/*
 * Contract for changing game state: running transactions, modifying resource state, and updating
 * one game metric or a batch of them.
 */
using Brimenex.Commands;

namespace Brimenex.Core {
	public interface IStateManipulator {
		void ExecuteTransaction(TransactionParams _params);
		void modifyResourceState(ResourceStateParams _params);
		void updateGameMetric(MetricStateParams _params);
		void updateGameMetricsBatch(BatchMetricsStateParams _params);
	}
}
