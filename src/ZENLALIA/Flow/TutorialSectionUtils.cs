/*
 * Maps each tutorial section value to a fixed string name through an extension method, so callers
 * can write section.GetSectionName(). The mapping is a plain switch with one literal per listed
 * section and no lookup table or caching. Any value without a case ends in an exception, not a
 * fallback name.
 */
using System;

namespace ZENLALIA.Flow
{
    public static class TutorialSectionUtils
    {
        /// <summary>
        /// Each returned name is a literal, so changing one changes the string that every caller
        /// receives for that section.
        /// </summary>
        public static string GetSectionName(this TutorialSection _section)
        {
            switch (_section)
            {
                // Most names end in _complete; PetbotPromo and Tooltip end in _shown, and the
                // three FTUE quick game names have no suffix.
                case TutorialSection.QuickGameUnlock:
                    return "tut_quick_game_unlock_complete";
                case TutorialSection.FTUEQuickGame1:
                    return "tut_ftue_quick_game_1";
                case TutorialSection.FTUEQuickGame2:
                    return "tut_ftue_quick_game_2";
                case TutorialSection.FTUEQuickGame3:
                    return "tut_ftue_quick_game_3";
                case TutorialSection.DailyBoostUpsell:
                    return "tut_dailyboost_upsell_complete";
                case TutorialSection.DailyBoostUpsellNoticeForOldPlayers:
                    return "tut_dailyboost_upsell_old_player_notice_complete";
                case TutorialSection.FBConnectUpsell:
                    return "tut_fbconnect_upsell_complete";
                case TutorialSection.CreateAccountPrompt1:
                    return "tut_create_account_prompt1_complete";
                case TutorialSection.CreateAccountPrompt2:
                    return "tut_create_account_prompt2_complete";
                case TutorialSection.EnergyTokensExplanation:
                    return "tut_energy_tokens_explanation_complete";
                case TutorialSection.StatsPanelPrompt:
                    return "tut_stats_prompt_complete";
                case TutorialSection.ProfilePanelPrompt:
                    return "tut_profile_prompt_complete";
                case TutorialSection.PetbotPanelPrompt:
                    return "tut_petbot_prompt_complete";
                case TutorialSection.PetbotUnlock:
                    return "tut_petbot_unlock_complete";
                case TutorialSection.PetbotInventory:
                    return "tut_petbot_inventory_complete";
                case TutorialSection.PetbotOutro:
                    return "tut_petbot_outro_complete";
                case TutorialSection.PetbotPromo:
                    return "tut_petbot_promo_shown";
                case TutorialSection.Tooltip:
                    return "tut_tooltip_shown";
                case TutorialSection.LuckySpinPrompt:
                    return "tut_lucky_spin_prompt_complete";
                case TutorialSection.LuckySpin:
                    return "tut_lucky_spin_complete";
                // Reached by any value with no case above, such as a newly added TutorialSection
                // member or an integer cast to the enum. For example, (TutorialSection)999
                // produces the message Unknown tutorial section '999'.
                default:
                    throw new System.Exception("Unknown tutorial section '" + _section + "'.");
            }
        }
    }
}
