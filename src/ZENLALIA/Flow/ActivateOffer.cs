using ValleRia.Actions;
using ValleRia.Offers;

namespace ZENLALIA.Flow
{
	/// <summary>
	/// Never calls Finish, so the action stays in the executing state after the offer is activated.
	/// </summary>
	public class ActivateOffer : AbstractAction
	{
		private string m_offerID;
		private IOfferMgr m_offerMgr;
		
		public ActivateOffer(string _offerID, IOfferMgr _offerMgr)
		{
			m_offerID = _offerID;
			m_offerMgr = _offerMgr;
		}

		public string OfferID
		{
			get { return m_offerID; }
		}

		protected override void ExecuteNow()
		{
			m_offerMgr.ActivateOffer(m_offerID);
		}
	}
}
