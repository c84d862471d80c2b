/*
 * Decides whether a new score differs enough from the closest stored score to justify refreshing
 * rankings. Closeness is judged first by absolute difference and then by ratio.
 */
using System;


namespace Brimenex.Leaderboards
{
    public class ThresholdBasedRankingRequestOptimizer : IRankingRequestOptimizer
    {
        private float m_maxSubtractionLowThreshold;
        private float m_minSubtractionHighThreshold;
        private float m_maxDivisionThreshold;


        public ThresholdBasedRankingRequestOptimizer( float _maxSubtractionLowThreshold, float _minSubtractionHighThreshold, float _maxDivisionThreshold )
        {
            m_maxSubtractionLowThreshold = _maxSubtractionLowThreshold;
            m_minSubtractionHighThreshold = _minSubtractionHighThreshold;
            m_maxDivisionThreshold = _maxDivisionThreshold;
        }


        public bool ShouldRefreshRankings( string _leaderboard, float _newScore, float _closestStoredScore )
        {
            // A refresh is requested only when the two scores are not close.
            return ! ScoresAreClose( _newScore, _closestStoredScore );
        }


        public bool ScoresAreClose( float _newScore, float _closestScore )
        {
            var diff = Math.Abs( _newScore - _closestScore );

            // A difference below the low threshold always counts as close, and one above the high
            // threshold never does. Only the band in between reaches the ratio test.
            if( diff < m_maxSubtractionLowThreshold )
                return true;

            if( diff > m_minSubtractionHighThreshold )
                return false;

            // A zero score in the middle band counts as not close, which also keeps the divisions
            // below from using a zero divisor.
            if( _newScore == 0 || _closestScore == 0 )
                return false;

            //Safe to do a division check
            if( _newScore > _closestScore && _newScore/_closestScore < m_maxDivisionThreshold )
                return true;

            if( _closestScore > _newScore && _closestScore/_newScore < m_maxDivisionThreshold )
                return true;

            return false;
        }
    }
}
