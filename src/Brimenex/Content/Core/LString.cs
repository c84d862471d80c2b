/*
 * A localized string that can be serialized: GetSerializationData builds a dictionary keyed by
 * each entry of Languages, with that language's GetTranslation as the value.
 */
using System.Collections.Generic;

using ValleRia.Localization;
using ValleRia.Serialization;

namespace Brimenex.Content.Core
{
	public class LString : LocalizedString, ISerializable
	{
		public LString() : base()
		{
		}

		public LString(List<string> _languages, List<string> _translations) : base(_languages, _translations)
		{
		}

		public SerializationData GetSerializationData()
		{
			var result = new Dictionary<string, object>();
			foreach(string language in Languages)
			{
				result[language] = GetTranslation(language);
			}
			return new SerializationData(result);
		}
	}
}
