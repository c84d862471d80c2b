/*
 * Reads leaderboard rankings from the "data" node, which may be an array of ranking objects or a
 * single object. Each node becomes a RankingInfo built by ParseRankingInfo, and CheckAddRankInfo
 * adds only the ones that parsed. Bad nodes and a bad or missing "data" node are logged rather
 * than thrown, so the response always carries whatever rankings could be read.
 */
using System;
using System.Globalization;

using TinyJSON;
using static Brimenex.Core.Luminus;
using Brimenex.Leaderboards;
using Brimenex.ThirdParty.TinyJSON;

namespace Brimenex.Servercomm.Json
{
    public class LeaderboardRankingsResponseParser : BasicResponseParser
    {
        private const string kRankingsKey = "data";

        public LeaderboardRankingsResponseParser()  { }

        public override ServerResponseBasic ParseResponse(ProxyObject _data)
        {
            RankingInfoContainer rankings = ParseRankings(_data);
            return new ServerResponseLeaderboardRankings(ParseStatus(_data), rankings);
        }

        protected RankingInfoContainer ParseRankings(ProxyObject _data)
        {
            if(_data == null) { return null; }

            RankingInfoContainer container = new RankingInfoContainer();
            // A missing "data" key is logged, and the container is still returned empty rather
            // than null.
            if(_data.HasKey(kRankingsKey))
            {
                Variant rankingsVar = _data.GetValue(kRankingsKey);
                // GetValue returns null only when the key is absent, so this guards the lookup
                // just made.
                if(rankingsVar == null) { return null; }

                if(rankingsVar is ProxyArray)
                {
                    foreach(Variant item in (ProxyArray)rankingsVar)
                    {
                        // An element that is not an object becomes null here; ParseRankingInfo
                        // then fails inside its try and only that element is skipped.
                        CheckAddRankInfo(ParseRankingInfo(item as ProxyObject), container);
                    }
                }
                else if(rankingsVar is ProxyObject)
                {
                    CheckAddRankInfo(ParseRankingInfo(rankingsVar as ProxyObject), container);
                }
                else
                {
                    // A scalar "data" value yields an empty container plus this log.
                    Logger.Error("Error while parsing leaderboard rankings. Node for 'data' is neither an array nor an object.");
                }
            }
            else
            {
                Logger.Error("Error while parsing leaderboard rankings. Node for 'data' does not exist.");
            }

            return container;
        }

        /// <summary>
        /// Rejected nodes come back as null, and this drops them so the container holds only
        /// complete entries.
        /// </summary>
        private void CheckAddRankInfo(RankingInfo _info, RankingInfoContainer _container)
        {
            if(_info != null)
            {
                _container.Add(_info);
            }
        }

        /// <summary>
        /// All four keys are required. A missing key makes GetValue return null, and ToString then
        /// throws. Unparsable text makes Convert throw as well. Either way the catch logs the node
        /// and returns null instead of aborting the whole list.
        /// </summary>
        private RankingInfo ParseRankingInfo(ProxyObject _obj)
        {
            try
            {
                string leaderboardID = _obj.GetValue("leaderboard").ToString();
                // The score is read with the invariant culture so "12.5" parses the same on every
                // locale.
                float score = Convert.ToSingle(_obj.GetValue("score").ToString(), CultureInfo.InvariantCulture);
                int rank = Convert.ToInt32(_obj.GetValue("rank").ToString());
                int total = Convert.ToInt32(_obj.GetValue("total").ToString());

                return new RankingInfo(leaderboardID, score, rank, total);
            }
            catch(Exception e)
            {
                Logger.Error("Error while parsing leaderboard ranking node: " + e);
                return null;
            }
        }
    }
}
