/*
 * Supplies built-in JSON text for the three hooks of its abstract base store: the saved state
 * together with the runtime environment, the game metrics, and the resources. The state text nests
 * a game_state object, holding two state entries with count 1 and empty user_data, beside a
 * runtime_environment object of key-value settings. The metrics text holds only a status field,
 * and resources come from ACBdefaultResourcesRelease. Each call returns the text anew; nothing
 * here is cached.
 */
using UnityEngine;
using Brimenex.Core;
using ValleRia;

namespace ZENLALIA
{
    public class ZENLALIADefaultsCacheStore : ZENLALIAAbstractDefaultsCacheStore
	{
        public ZENLALIADefaultsCacheStore()
        {
            
        }

        /// <summary>
        /// Points to keep when editing: daily_boost_initial_sessions uses the '|' and ',' format
        /// read by AbstractSessionFactoryUnserializer.Unserialize, here four sessions of four names
        /// that differ from ConstInitialSessionFactory's built-in list and repeat some names across
        /// sessions. minigames_ordered names 17 minigames, and each has a matching max_xp_ key.
        /// level_xp_milestones holds 30 ascending values starting at 0. The skill_rank_ lists and
        /// all difficulty_factors lists hold four entries each.
        /// </summary>
        protected override string GetStateAndEnvironment()
        {
            // A verbatim string, so each doubled quote becomes one quote character in the JSON.
            // Every runtime_environment value is a JSON string, numbers included, so any numeric
            // use needs parsing, and list values are comma-separated inside that string. The mix
            // of tabs and spaces is legal JSON whitespace, but a missing comma or a single
            // unescaped quote makes the whole default unparsable.
            string res = @"{
  ""status"": ""OK"",
  ""game_state"": {
    ""state"": {
      ""__UserData__"": {
        ""count"": 1,
        ""user_data"": {}
      },
      ""SingleGameMode"": {
        ""count"": 1,
        ""user_data"": {}
      }
    },
    ""modified"": 1445528863,
    ""version"": 1445528863
  },
  ""runtime_environment"": {
    ""ad_networks_enabled"": ""chartboost,unity_ads,supersonic,vungle,windows_store"",
    ""ad_networks_enabled_android"": ""chartboost,vungle"",
    ""ad_networks_enabled_ios"": ""chartboost,unity_ads,vungle"",
    ""ad_networks_enabled_wp8"": ""vungle"",
	""analytics_services_enabled"": ""flurry,deltaDNA"",
	""best_global_index_attention"": ""1000"",
	""best_global_index_dexterity"": ""1000"",
	""best_global_index_language"": ""1000"",
	""best_global_index_memory"": ""1000"",
	""best_global_index_reasoning"": ""1000"",
	""daily_boost_initial_sessions"": ""SpeedMatch,ChaseTheNumbers,Anagram,Directions|LabelIt,ScrollingSilhouettes,TopView,LogicTiles|Anagram,ChaseTheNumbers,Solo,SpeedMatch|Directions,WhatHasChanged,TopView,ScrollingSilhouettes"",
	""daily_reward_cycle_at"": ""7"",
	""daily_reward_d1"": ""30"",
	""daily_reward_d2"": ""60"",
	""daily_reward_d3"": ""100"",
	""daily_reward_d4"": ""150"",
	""daily_reward_d5"": ""210"",
	""daily_reward_d6"": ""280"",
	""daily_reward_d7"": ""380"",
	""global_min_xp"": ""0"",
	""insane_round_high_min"": ""20"",
	""insane_round_low_min"": ""0"",
	""insane_round_mid_min"": ""10"",
	""level_xp_milestones"": ""0,350,1000,2070,3300,5250,8330,11720,15460,19630,24190,29260,34850,41010,47840,55350,63630,72810,82930,94070,106390,119980,134990,151540,169840,189980,212240,236820,263940,293840"",
	""lum_game_state_version"": ""1452517564"",
	""lum_number_of_devices"": ""1"",
	""max_xp_Anagram"": ""680"",
	""max_xp_ChaseTheNumbers"": ""680"",
	""max_xp_Directions"": ""680"",
	""max_xp_LabelIt"": ""680"",
	""max_xp_LogicTiles"": ""680"",
	""max_xp_MatchingEnds"": ""720"",
	""max_xp_MissingTiles"": ""750"",
	""max_xp_ScrambledWords"": ""720"",
	""max_xp_ScrollingSilhouettes"": ""610"",
	""max_xp_Sculpt"": ""550"",
	""max_xp_SizeMatters"": ""650"",
	""max_xp_Solo"": ""670"",
	""max_xp_SpeedMatch"": ""790"",
	""max_xp_TopView"": ""750"",
	""max_xp_WhatHasChanged"": ""620"",
	""max_xp_WheelOfColors"": ""720"",
	""max_xp_WordLength"": ""650"",
	""minigames_ordered"": ""Solo,SpeedMatch,Anagram,TopView,ChaseTheNumbers,Directions,ScrollingSilhouettes,LabelIt,WhatHasChanged,LogicTiles,WheelOfColors,ScrambledWords,WordLength,MatchingEnds,MissingTiles,SizeMatters,Sculpt"",
    ""minigames_order_active"": ""1"",	
	""nrg_refill_delays_sec"": ""300,1200,1200,1200,1200"",
	""nrg_refill_delays_sec_extension"": ""1200,1200,1200"",
	""new_perk_inventory_max_slots"": ""4"",
	""perk_inventory_max_slots"": ""3"",
	""score_calc_timed_factor"": ""1"",
	""score_calc_untimed_factor"": ""0.75"",
	""skill_calc_weights"": ""5.0,4.0,3.0,3.0,2.0"",
	""skill_rank_first_games_difficulty_multiplier"": ""0.75"",
	""skill_rank_end_difficulty_factors"": ""0.60,0.75,0.88,1.00"",
	""skill_rank_start_difficulty_factors"": ""0.00,0.30,0.54,0.77"",
	""skill_rank_thresholds"": ""0.0,0.17,0.29,0.54"",
	""token_calc_dailyboost_factor"": ""1.2"",
	""token_calc_difficulty_factors"": ""1.0,1.25,1.5,2.0"",
	""token_calc_insane_insanity_factor"": ""1.3"",
	""token_calc_normal_insanity_factor"": ""1"",
	""token_calc_timed_factor"": ""1"",
	""token_calc_untimed_factor_min"": ""0.60"",
	""token_calc_untimed_factor_max"": ""0.85"",
	""token_calc_workout_factor"": ""1.1"",
	""tokens_bonus1"": ""6"",
	""tokens_bonus2"": ""8"",
	""tokens_bonus3"": ""12"",
	""tokens_bonus4"": ""15"",
	""tokens_bonus5"": ""25"",
	""tokens_bonus6"": ""30"",
	""tokens_flawless"": ""10"",
	""tokens_insane_rounds_high"": ""40"",
	""tokens_insane_rounds_low"": ""0"",
	""tokens_insane_rounds_mid"": ""25"",
	""tokens_per_minigame"": ""9"",
	""total_ads_for_energy_unit_reward"": ""1"",
	""total_ads_for_energy_unit_reward_wp8"": ""1"",
	""tut_cond_min_dailyboosts_for_profile_tutorial"": ""1"",
	""tut_cond_min_games_for_dailyboost_tutorial"": ""6"",
	""tut_cond_min_games_for_energy_tokens_tutorial"": ""3"",
	""tut_cond_min_games_for_stats_tutorial"": ""3"",
	""xp_calc_bonus1"": ""26"",
	""xp_calc_bonus2"": ""53"",
	""xp_calc_bonus3"": ""81"",
	""xp_calc_bonus4"": ""110"",
	""xp_calc_bonus5"": ""139"",
	""xp_calc_bonus6"": ""185"",
	""xp_calc_dailyboost_factor"": ""1.2"",
	""xp_calc_difficulty_factors"": ""1.2,1.9,3.0,4.7"",
	""xp_calc_flawless_factor"": ""1.2"",
	""xp_calc_insane_high"": ""176"",
	""xp_calc_insane_insanity_factor"": ""1.3"",
	""xp_calc_insane_low"": ""31"",
	""xp_calc_insane_mid"": ""101"",
	""xp_calc_minigame"": ""40"",
	""xp_calc_normal_insanity_factor"": ""1"",
	""xp_calc_timed_factor"": ""1"",
	""xp_calc_untimed_factor_min"": ""0.92"",
	""xp_calc_untimed_factor_max"": ""1.02"",
	""xp_calc_workout_factor"": ""1.1""
  }
}";

            return res;
        }
        
        /// <summary>
        /// Minimal metrics reply: status OK with no metric entries.
        /// </summary>
        protected override string GetGameMetrics()
        {
            return @"{
                ""status"": ""OK""
            }";
        }
        
        /// <summary>
        /// Resources are not embedded here; the text comes from
        /// ACBdefaultResourcesRelease.GetResources.
        /// </summary>
        protected override string GetResources()
        {
            return ACBdefaultResourcesRelease.GetResources();
        }
	}
}
