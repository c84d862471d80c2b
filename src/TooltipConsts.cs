/*
 * Names the keys and values of the tooltip variable table and converts comparisons and booleans
 * into those values. The *_FORMAT keys take an index through string.Format, so
 * VAL_INV_SLOT_STATE_FORMAT with 2 gives "inventory_slot_2_state", which the unoccupied-slot
 * predicate compares against the locked and empty values.
 */
using UnityEngine;

public static class TooltipConsts 
{
	public static class Vars
    {
        public const string VAL_PERCENTILE                      = "percentile";
        public const string VAL_PERCENTILE_LIVE_STATUS          = "percentile_status";
        public const string VAL_ACCURACY                        = "accuracy";
        public const string VAL_MINIGAME                        = "minigame";
        public const string VAL_SKILL_CATEGORY                  = "skill_category";
        public const string VAL_DIFFICULTY_LEVEL                = "difficulty_level";
        public const string VAL_CBI                             = "cbi";
        public const string VAL_PETBOT_CURRENT_RANK             = "current_petbot_rank";
        public const string VAL_PETBOT_NEXT_RANK_REQUIREMENTS   = "current_next_rank_requirements";
        public const string VAL_INV_SLOT_STATE_FORMAT           = "inventory_slot_{0}_state";
        public const string VAL_SKILL_INDEX_FORMAT              = "skill_index_{0}";
        public const string VAL_SKILL_INDEX_DEVELOPMENT_FORMAT  = "skill_index_development_{0}";
        public const string VAL_SKILL_INDEX_DIFF_FORMAT         = "skill_index_diff_{0}";
        
        public const string VAL_INV_SLOT_STATE_LOCKED           = "locked";
        public const string VAL_INV_SLOT_STATE_EMPTY            = "empty";
        public const string VAL_INV_SLOT_STATE_OCCUPIED         = "occupied";
        public const string VAL_SKILL_INDEX_DEVELOPMENT_POSITIVE= "positive";
        public const string VAL_SKILL_INDEX_DEVELOPMENT_NEGATIVE= "negative";
        public const string VAL_SKILL_INDEX_DEVELOPMENT_SAME    = "same";
        public const string VAL_SKILL_INDEX_DEVELOPMENT_NONE    = "none";

        public const string VAL_INSANE                          = "insane";

        /// <summary>
        /// Returns "positive" when the index rose, "negative" when it fell and "same" when it is
        /// unchanged, so 3 then 5 gives "positive". VAL_SKILL_INDEX_DEVELOPMENT_NONE is never
        /// returned here.
        /// </summary>
        public static string GetSkillIndexDevelopmentID(int _previousIndex, int _newIndex)
        {
            if (_newIndex > _previousIndex)
            {
                return VAL_SKILL_INDEX_DEVELOPMENT_POSITIVE;
            }
            if (_newIndex < _previousIndex)
            {
                return VAL_SKILL_INDEX_DEVELOPMENT_NEGATIVE;
            }
            
            return VAL_SKILL_INDEX_DEVELOPMENT_SAME;
        }
    }

    #region Public method

    /// <summary>
    /// Encodes a bool as "1" or "0", which is the form TooltipPredicateInsane matches for the
    /// insane var.
    /// </summary>
    public static string GetBoolString(bool _value)
    {
        return _value ? "1" : "0";
    }

    #endregion
}
