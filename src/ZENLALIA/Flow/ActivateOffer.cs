using ValleRia.Actions;
using ValleRia.Offers;

namespace ZENLALIA.Flow
{
	/// <summary>
	/// Finishes as soon as the offer activation is requested, so a sequence moves on.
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
			Finish();
		}
	}
}
