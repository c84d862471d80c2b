/*
 * Builds an ExpiringAccessContext from a resource's JSON context. Features come from a
 * comma-separated string. The context is either duration-based, from a positive hours value, or
 * date-based, from start and expiration timestamps, and the dates win when both are present.
 * Invalid input is logged as an error, but the result, which may be null, is still returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using TinyJSON;

using Brimenex.ThirdParty.TinyJSON;
using Brimenex.Resources;

using ValleRia.Utils.String;
using ValleRia.Utils.Date;
using ValleRia.Logging;
using Brimenex.Core;

namespace Brimenex.Content.Core.Parser
{
	public class ContextParserExpiringAccessJSON : Servercomm.Json.IContextParser
	{
		public ContextParserExpiringAccessJSON()
		{
		}

		public string GetAssociatedTrait()
		{
			return ContextConsts.kTraitExpiringAccess;
		}

		public AbstractResourceContextInfo ParseContext(Variant _context, string _resourceID = null)
		{
			ProxyObject context = _context as ProxyObject;

			IList<string> features = new List<string>();
			TimeSpan duration = TimeSpan.Zero;
			ExpiringAccessContext expAccessContext = null;

			if(context.HasKey(ContextInfoConsts.kContextNodeExpAccess_features))
			{
				string featuresStr = context[ContextInfoConsts.kContextNodeExpAccess_features].ToString();
				// Empty entries are dropped, so "a,,b" yields two features.
				features = StringUtils.Split(featuresStr, ",", StringSplitOptions.RemoveEmptyEntries).ToList();
			}

			if(context.HasKey(ContextInfoConsts.kContextNodeExpAccess_duration))
			{
				float durationInHours = (float)context[ContextInfoConsts.kContextNodeExpAccess_duration];
				if(durationInHours > 0)
				{
					// Hours may be fractional, so 1.5 becomes 90 minutes. A zero or negative value
					// leaves the context null.
					duration = TimeSpan.FromHours(durationInHours);
					expAccessContext = new ExpiringAccessContext(
						features,
						duration
					);
				}
			}

			if(context.HasKey(ContextInfoConsts.kContextNodeExpAccess_expDate))
			{
				int expirationDateUnix = (int)context[ContextInfoConsts.kContextNodeExpAccess_expDate];
				DateTime expirationDate = DateUtils.dateFromUNIXTimestampUTC(expirationDateUnix);
				// Once expiration-date is present, start-date is read as well.
				int startDateUnix = (int)context[ContextInfoConsts.kContextNodeExpAccess_startDate];
				DateTime startDate = DateUtils.dateFromUNIXTimestampUTC(startDateUnix);

				expAccessContext = new ExpiringAccessContext(
					features,
					startDate,
					expirationDate
				);
			}

			if(features.Count == 0)
			{
				Luminus.Logger.Error("Invalid '" + GetAssociatedTrait() + "' context. No features found, resource "
					+ _resourceID + ", context=" + expAccessContext, null);
			}

			// Logged when no duration was given, when it wasn't positive, or when the date-based
			// context reports a non-positive Duration.
			if(expAccessContext == null || expAccessContext.Duration <= TimeSpan.Zero)
			{
				Luminus.Logger.Error("Invalid '" + GetAssociatedTrait() + "' context. Duration must be a positive number, resource "
					+ _resourceID + ", context=" + expAccessContext, null);
			}

			return expAccessContext;
		}
	}
}
