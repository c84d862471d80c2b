using System;

namespace ZENLALIA
{
	/// <summary>
	/// Builds each kind of policy request and hands callers only the IPolicyRelatedRequest
	/// interface; every call returns a new object.
	/// </summary>
	public static class PolicyRelatedRequestFactory
	{
		public static IPolicyRelatedRequest GetFinishTime ()
		{
			return new FinishTimeRequest();
		}

		public static IPolicyRelatedRequest GetAddTime (TimeSpan _extraTime)
		{
			return new AddTimeRequest(_extraTime);
		}

		public static IPolicyRelatedRequest GetAddMoves (int _extraMoves)
		{
			return new AddMovesRequest(_extraMoves);
		}
	}
}
