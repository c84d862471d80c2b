/*
 * Turns the context of a "limited-offer" resource into a LimitedOfferContext. It uses "duration"
 * in hours when present and otherwise the "exp_date" UNIX timestamp.
 */
using System.Collections.Generic;
using TinyJSON;

using Brimenex.Core;
using Brimenex.Resources;
using Brimenex.Servercomm.Json;
using Brimenex.ThirdParty.TinyJSON;

namespace Brimenex.Offers 
{
  public class ContextParserLimitedOffer : IContextParser
  {
    public ContextParserLimitedOffer ()
    {}

    public string GetAssociatedTrait ()
    {
      return "limited-offer";
    }

    public AbstractResourceContextInfo ParseContext (Variant _context, string _resourceID = null)
    {
      ProxyObject context = _context as ProxyObject;

      // Duration wins when both keys are present. When neither is present, a KeyNotFoundException
      // naming the resource is thrown rather than returning null.
      if (context.HasKey("duration"))
      {
	float durationHours = context["duration"];

	// Only the chosen field is set; the other stays 0.
	return LimitedOfferContext.WithDuration (durationHours);
      } 
      else if (context.HasKey("exp_date"))
      {
	long expTimestamp = context["exp_date"];
	
	return LimitedOfferContext.WithExpirationDate (expTimestamp);
      } 
      else throw new KeyNotFoundException(string.Format("Context '{0}' for resource '{1} must contain either '{2} or {3}", 
				                        "limited-offer",
				                        _resourceID,
				                        "duration",
				                        "exp_date"));
    }
  }
}
