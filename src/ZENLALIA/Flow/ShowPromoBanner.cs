/*
 * Adds the active offer banner under the current scene parent and hands it all the given promos,
 * but only when there is at least one. The action finishes either way.
 */
using System.Collections.Generic;
using System.Linq;
using ZENLALIA.PromoCampaigns;
using ValleRia.Actions;
using ValleRia.PromoCampaigns;
using UnityEngine;

namespace ZENLALIA.Flow
{
	public class ShowPromoBanner : AbstractAction
	{
		private IEnumerable<AbstractPromotionalItem> m_promos;


		/// <summary>
		/// The single-promo form wraps the item in a one-element list.
		/// </summary>
		public ShowPromoBanner(AbstractPromotionalItem _promo) : 
			this(new List<AbstractPromotionalItem> { _promo })
		{
		}

		public ShowPromoBanner(IEnumerable<AbstractPromotionalItem> _promos)
		{
			m_promos = _promos;
		}
		
		
		protected override void ExecuteNow()
		{
			// An empty sequence adds no banner.
			if (m_promos.Count() > 0)
			{
				CreateBanner();
			}

			Finish();
		}

		private void CreateBanner()
		{
			GameObject bannerPrefab = Resources.Load<GameObject>("Prefabs/Offers/ActiveOfferBanner");
            GameObject parent = SceneUtils.CurrentSceneParent;
			OfferFooterBanner banner = NGUITools.AddChild(parent, bannerPrefab).GetComponent<OfferFooterBanner>();
            banner.Init(m_promos);
		}
	}
}
