// Stand-in for the Unity Ads SDK: what to call back with the result of a show request.
using System;

namespace UnityEngine.Advertisements
{
	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}
}
