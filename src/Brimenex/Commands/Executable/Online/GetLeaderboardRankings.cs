/*
 * Requests leaderboard rankings either for several existing scores at once or for one new score,
 * encoding the choice in the URI path and query. It publishes the result as a RankingsReceived
 * event tagged with the request type, so listeners can tell which case it answers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Brimenex.Core;
using Brimenex.Resources;
using Brimenex.Servercomm;
using Brimenex.Events;
using ValleRia.StlAbstraction.Net;
using ValleRia.Logging;
using ValleRia.Serialization;
using ValleRia.Events;
using ValleRia.Utils;

namespace Brimenex.Commands.Executable.Online {
	public class GetLeaderboardRankings : BasicOnlineCommand {
		private const string CUSTOM_SCORE_FORMAT = "{0}:{1}";
	
		public GetLeaderboardRankings(BasicCommand _cmd, IEventDispatcher _eventDispatcher, IIdentificationInfoProvider _idProvider, IServerResponseParserFactory _parserFactory, IHttpRequestFactory _requestFactory) : base(_cmd, _eventDispatcher, _idProvider, _parserFactory, _requestFactory) {}
		
		public override void Execute()
		{	
			LeaderboardRankingParams parms = GetParams<LeaderboardRankingParams>();
			IWebRequest req = GetRequest(GetURI(parms));
			ServerResponseLeaderboardRankings response = GetFromServer<ServerResponseLeaderboardRankings>(req);
			
			if (response == null) { return; }
			
			m_eventDispatcher.DispatchEvent(GetEvent(response, parms.ReqType));
		}
		
		protected virtual Event GetEvent(ServerResponseLeaderboardRankings _response, LeaderboardRankingParams.RequestType _type)
		{
			return new RankingsReceived(_response.Rankings, _type);
		}
		
		private string GetURI(LeaderboardRankingParams _params)
		{
			if (_params.ReqType == LeaderboardRankingParams.RequestType.ExistingScores) {
				return "leaderboards/rankings?" +
					ToQueryString(GetDataForExistingScores(_params));
			} else {
				// For a new score only the first leaderboard entry is used, so the list must hold
				// at least one entry. Example: the entry ("weekly", 12.5) gives
				// "leaderboards/weekly/ranking?" followed by the query built from the score
				// "12.5000".
				return string.Format("leaderboards/{0}/ranking", _params.LeaderboardParams[0].First) +
					"?" +
					ToQueryString(GetDataForNewScore(_params));
			}
		}
		
		private string ToQueryString(Dictionary<string, string> _data)
		{
			return _data.ToQueryString();
		}
		
		/// <summary>
		/// Joins the entries as name:score, separated by commas. Example: ("a", 12.5) and ("b", -1)
		/// give "a:12.5,b", where the second entry sends only its name.
		/// </summary>
		private Dictionary<string, string> GetDataForExistingScores(LeaderboardRankingParams _params)
		{
			string[] leaderboardNames =
				_params.LeaderboardParams.ToList().ConvertAll<string>(item => {
					float score = item.Second;
					
					if (score < 0) {
						return item.First; // negative score should not be submitted to the server
					}
					
					// The score goes through String.Format with the invariant culture, so the
					// decimal separator is always a period.
					return String.Format(CultureInfo.InvariantCulture, CUSTOM_SCORE_FORMAT, item.First, item.Second);
				}).ToArray();
			
			return new Dictionary<string, string> {
				{ "leaderboards", String.Join(",", leaderboardNames) }
			};
		}
		
		private Dictionary<string, string> GetDataForNewScore(LeaderboardRankingParams _params)
		{
			// Uses four fixed decimals with the invariant culture, so 3 becomes "3.0000" in every
			// locale.
			return new Dictionary<string, string> {
				{ "score", _params.LeaderboardParams[0].Second.ToString("0.0000", CultureInfo.InvariantCulture) }
			};
		}
	}
}
