/*
 * Wraps another ranking storage and forwards every add and lookup to it, while also keeping the
 * best-score rankings in persistent storage as one delimited string. Adding best-score rankings
 * triggers Save, which re-serializes the whole best-ranking set read back from the inner storage.
 * Adding custom-score rankings is forwarded without saving. The constructor calls Load, which
 * parses the stored string and feeds it through AddBestScoreRankings, so the inner storage already
 * holds the saved rankings before any caller uses this object.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ValleRia.PersistentStorage;
using ValleRia.Utils.String;


namespace Brimenex.Leaderboards
{
    public class PersistentStorageBasedRankingStorageDecorator : IRankingStorage, IBestRankingStorage, ICustomRankingStorage, IBestRankingProvider, ICustomRankingProvider
    {
        const string kBestRankings = "brimenex_best_rankings";


        IRankingStorage m_internalStorage;
        IPersistentStorage m_persistentStorage;


        public PersistentStorageBasedRankingStorageDecorator( IRankingStorage _internalStorage, IPersistentStorage _persistentStorage )
        {
            m_internalStorage = _internalStorage;
            m_persistentStorage = _persistentStorage;

            // Load runs during construction and writes straight back, because it goes through
            // AddBestScoreRankings, which calls Save.
            Load();
        }


        public void AddBestScoreRanking( RankingInfo _info )
        {
            m_internalStorage.AddBestScoreRanking( _info );
            Save();
        }


        public void AddCustomScoreRanking( RankingInfo _info )
        {
            // Custom rankings are never written to persistent storage, so they last only as long
            // as the inner storage holds them.
            m_internalStorage.AddCustomScoreRanking( _info );
        }
        
        
        public void AddCustomScoreRankings( RankingInfoContainer _container )
        {
            m_internalStorage.AddCustomScoreRankings( _container );
        }
        
        
        public void AddBestScoreRankings( RankingInfoContainer _container )
        {
            m_internalStorage.AddBestScoreRankings( _container );
            Save();
        }


        public RankingInfo GetRanking( string _leaderboardID )
        {
            return m_internalStorage.GetRanking( _leaderboardID );
        }


        public RankingInfo GetRanking( string _leaderboardID, float _score )
        {
            return m_internalStorage.GetRanking( _leaderboardID, _score );
        }
        
        
        public RankingInfo GetClosestRanking( string _leaderboardID, float _score )
        {
            return m_internalStorage.GetClosestRanking( _leaderboardID, _score );
        }
        
        
        public RankingInfoContainer GetBestRankings()
        {
            return m_internalStorage.GetBestRankings();
        }
        
        
        void Save()
        {
            // Each save overwrites the key with the full best-ranking set from the inner storage,
            // not just the entry that was added.
            m_persistentStorage.Set( kBestRankings, SerializeRankings( m_internalStorage.GetBestRankings() ) );
        }


        void Load()
        {
            // A null default separates "never saved" from a stored string. With nothing saved, the
            // inner storage is left as it was.
            var serialized = m_persistentStorage.Get( kBestRankings, (string)null );

            if( serialized == null )
                return;

            var rankings = UnserializeRankings( serialized );

            AddBestScoreRankings( rankings );
        }


        public string SerializeRankings( RankingInfoContainer _rankings )
        {
            var serialized = new List<string>();

            foreach( var ranking in _rankings.Rankings )
            {
                serialized.Add( SerializeRankingInfo( ranking ) );
            }

            // Entries are joined with '|', and each entry is written as id,score,rank,total. For
            // example, two rankings give "lb1,12.5,3,100|lb2,7,1,40".
            return string.Join( "|", serialized.ToArray() );
        }
        
        
        string SerializeRankingInfo( RankingInfo _info )
        {
            // Invariant culture keeps the decimal point as '.', so a score of 12.5 is never
            // written as "12,5", which would clash with the ',' field separator. Leaderboard IDs
            // must not contain ',' or '|'.
            return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}", _info.LeaderboardID, _info.Score, _info.Rank, _info.TotalScores);
        }


        RankingInfoContainer UnserializeRankings( string _serialized )
        {
            if( _serialized == null )
                return null;

            var rankings = new RankingInfoContainer();
            // Empty entries are dropped, so a stored empty string yields an empty container.
            var infos = StringUtils.Split( _serialized, "|", System.StringSplitOptions.RemoveEmptyEntries );

            foreach( var info in infos )
            {
                rankings.Add( UnserializeRankingInfo( info ) );
            }

            return rankings;
        }
        
        
        RankingInfo UnserializeRankingInfo( string _serialized )
        {
            // Expects the four fields written by SerializeRankingInfo, in the same order. With
            // fewer than four components, the indexing below throws.
            var components = StringUtils.Split( _serialized, ",", System.StringSplitOptions.RemoveEmptyEntries ).ToList();

            var id = components[0];
            var score = System.Convert.ToSingle( components[1], CultureInfo.InvariantCulture );
            var rank = System.Convert.ToInt32( components[2] );
            var total = System.Convert.ToInt32( components[3] );

            return new RankingInfo( id, score, rank, total );
        }
    }
}
