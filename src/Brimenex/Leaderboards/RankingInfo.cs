/*
 * Immutable record of one leaderboard ranking: the leaderboard ID, the score, the rank and the
 * total number of scores. All four are fixed at construction and exposed read-only.
 */
using System.Collections.Generic;
using ValleRia.Serialization;


namespace Brimenex.Leaderboards
{
    public class RankingInfo : ISerializable
    {
        string m_leaderboardID;
        float m_score;
        int m_rank;
        int m_totalScores;


        public RankingInfo( string _leaderboardID, float _score, int _rank, int _totalScores )
        {
            m_leaderboardID = _leaderboardID;
            m_score = _score;
            m_rank = _rank;
            m_totalScores = _totalScores;
        }


        public string LeaderboardID => m_leaderboardID;
        public float Score => m_score;
        public int Rank => m_rank;
        public int TotalScores => m_totalScores;


        public override string ToString()
        {
            return $"[RankingInfo: LeaderboardID={LeaderboardID}, Score={Score}, Rank={Rank}, TotalScores={TotalScores}]";
        }


        /// <summary>
        /// Gives the serialization library the four values under the keys "leaderboard", "score",
        /// "rank" and "total". This is separate from the comma-delimited format that the
        /// persistent-storage decorator writes.
        /// </summary>
        public SerializationData GetSerializationData()
        {
            return new SerializationData( new Dictionary<string, object>()
            {
                { "leaderboard", LeaderboardID },
                { "score", Score },
                { "rank", Rank },
                { "total", TotalScores }
            });
        }
    }
}
