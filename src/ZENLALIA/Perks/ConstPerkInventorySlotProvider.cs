namespace ZENLALIA.Perks
{
	/// <summary>
	/// Perk inventory slot provider. Very simple implementation with const values.
	/// </summary>
	public class ConstPerkInventorySlotProvider : IPerkInventorySlotProvider
	{

		/// <summary>
		/// Both values are fixed at construction and never change afterwards.
		/// </summary>
		int m_maxSlots;
		int m_availableSlots;

		/// <summary>
		/// Initializes a new instance of the <see cref="ZENLALIA.Perks.ConstPerkInventorySlotProvider"/> class.
		/// </summary>
		/// <param name="_maxSlots">Max slots.</param>
		/// <param name="_availableSlots">Available slots.</param>
		public ConstPerkInventorySlotProvider(int _maxSlots, int _availableSlots){
			m_maxSlots = _maxSlots;
			m_availableSlots = _availableSlots;
		}
		#region IPerkInventorySlotProvider implementation
		/// <summary>
		/// Gets the max slots.
		/// </summary>
		public int MaxSlots {
			// MaxSlots and AvailableSlots are not checked against each other.
			get {
				return m_maxSlots;
			}
		}
		#endregion
		#region IPerkInventoryCurrentSlotProvider implementation
		/// <summary>
		/// Gets the available slots.
		/// </summary>
		public int AvailableSlots {
			get {
				return m_availableSlots;
			}
		}
		#endregion
	}
}
