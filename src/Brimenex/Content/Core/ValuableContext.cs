/*
 * Describes what a valuable resource yields when collected and what the user must hold first.
 * CollectRule reads Worth and Requirements, and serialization always writes worth but writes
 * requirements only when there are some.
 */
using System.Collections.Generic;
using Brimenex.Resources;
using ValleRia.Serialization;

namespace Brimenex.Content.Core
{
	public class ValuableContext : AbstractResourceContextInfo
	{
		private ResourceCollection m_worth;
		private ResourceCollection m_requirements;

		public ValuableContext(ResourceCollection _worth, ResourceCollection _requirements)
			: base(new ResourceTrait(ContextConsts.kTraitValuable))
		{
			m_worth = _worth;
			m_requirements = _requirements;
		}

		public ValuableContext(ResourceCollection _worth)
			: this(_worth, new ResourceCollection())
		{
		}

		/// <summary>
		/// A single snip becomes a one-entry worth with no requirements.
		/// </summary>
		public ValuableContext(ResourceSnip _worth) : this(new ResourceCollection(_worth), new ResourceCollection())
		{
		}

		public ResourceCollection Worth
		{
			get { return m_worth; }
		}

		public ResourceCollection Requirements
		{
			get { return m_requirements; }
		}

		public override SerializationData GetSerializationData()
		{
			Dictionary<string, object> data = new Dictionary<string, object>() { 
				{ "worth", ContextUtils.GetSerializedResourceCollection(m_worth) }
			};

			// Requirements stay out of the output when empty, the same way as in BuyableContext
			// and IAPContext.
			if (!m_requirements.IsEmpty())
			{
				data.Add("requirements", ContextUtils.GetSerializedResourceCollection(m_requirements));
			}

			return new SerializationData(data);
		}
	}
}
