/*
 * Bundles the arguments of a Facebook feed message into one object whose fields cannot be
 * reassigned after construction. Callers build it only through Create, naming just the arguments
 * they need. Every text field they leave out is an empty string, and Properties and Callback are
 * null.
 */
using System;
using System.Collections.Generic;

namespace ValleRia.Social {
	
	/// <summary>
	/// Container for parameters of Facebook feed messages.
	/// </summary>
	public class FBFeedParams {

		public readonly string ToID;
		public readonly string Link;
		public readonly string LinkName;
		public readonly string LinkCaption;
		public readonly string LinkDescription;
		public readonly string Picture;
		public readonly string MediaSource;
		public readonly string ActionName;
		public readonly string ActionLink;
		public readonly string Reference;
		/// <summary>
		/// Null unless given to Create. The dictionary reference is stored as passed, so later
		/// changes made by the caller show through this field.
		/// </summary>
		public readonly Dictionary<string, string[]> Properties;
		/// <summary>
		/// Null unless given, so check it before invoking it with the IFBResultInfo result.
		/// </summary>
		public readonly Action<IFBResultInfo> Callback;

		/// <summary>
		/// Private, so Create is the only way to build an instance. Create always passes every
		/// argument, which means these defaults never apply.
		/// </summary>
		private FBFeedParams(
			string _toID = "", 
			string _link= "", 
			string _linkName = "", 
			string _linkCaption = "", 
			string _linkDescription = "", 
			string _picture = "",
			string _mediaSource = "", 
			string _actionName = "", 
			string _actionLink = "", 
			string _reference = "",
			Dictionary<string, string[]> _properties = null, 
			Action<IFBResultInfo> _callback = null) {
			ToID = _toID;
			Link = _link;
			LinkName = _linkName;
			LinkCaption = _linkCaption;
			LinkDescription = _linkDescription;
			Picture = _picture;
			MediaSource = _mediaSource;
			ActionName = _actionName;
			ActionLink = _actionLink;
			Reference = _reference;
			Properties = _properties;
			Callback = _callback;
		}

		/// <summary>
		/// Named optional arguments let a caller write Create(link: url, callback: cb) and leave
		/// the rest empty.
		/// </summary>
		public static FBFeedParams Create(
			string toID = "", 
			string link= "", 
			string linkName = "", 
			string linkCaption = "", 
			string linkDescription = "", 
			string picture = "",
			string mediaSource = "", 
			string actionName = "", 
			string actionLink = "", 
			string reference = "",
			Dictionary<string, string[]> properties = null, 
			Action<IFBResultInfo> callback = null) {
			return new FBFeedParams(toID, link, linkName, linkCaption, linkDescription, picture, mediaSource, actionName, actionLink, reference, properties, callback);
		}
	}
}
