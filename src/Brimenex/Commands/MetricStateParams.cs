using Brimenex.GameMetrics;
using ValleRia.Serialization;

namespace Brimenex.Commands
{
	///<summary>
	/// This is the parameter class for the 'update_metric' AbstractCommand, which updates a/many user state(s) resource tied to a user resource data.
	///</summary>
	public class MetricStateParams : AbstractCommandParams
	{
		readonly private MetricModificationData m_modificationData;

		/// <summary>
		/// The modification data is the only thing this class serializes; it does not wrap it.
		/// </summary>
		public MetricStateParams(MetricModificationData _modificationData)
		{
			this.m_modificationData = _modificationData;
		}

		/// <summary>
		/// A shortcut that builds the modification data from an action, a key and a value.
		/// </summary>
		public MetricStateParams(MetricModifyAction _actionType, string _dataKey, string _dataValue) : this(new MetricModificationData(_actionType, _dataKey, _dataValue))
		{
		}

		public MetricModificationData ModificationData
		{
			get
			{
				return m_modificationData;
			}
		}

		public override SerializationData GetSerializationData()
		{
			return new SerializationData(this.m_modificationData);
		}

	}
}
