/*
 * Holds string identifiers for tutorial flow lookups. TIER_ names identify tiers, BTN_ID_ names
 * identify UI buttons, the TOOLTIP_HOOK_ name identifies a tooltip anchor, and VAR_ID_ names
 * identify overlay dimension variables. Being const, each value is inlined into every referencing
 * assembly at compile time, so a changed value reaches other assemblies only after they are
 * rebuilt.
 */
namespace ZENLALIA.Flow
{
    public static class FlowConsts
    {
        public const string TIER_ID_QUICK_GAME = "tier_SingleGameMode";
        public const string TIER_ID_DUPLICATOR = "TokensDuplicator";
        
        public const string BTN_ID_FTUE_INSTRUCTIONS_PLAY = "play_btn";
        public const string BTN_ID_FTUE_RELAXED_TRIAL = "trial_btn";
        public const string BTN_ID_FTUE_INSTRUCTIONS_MODE = "gameModeButton";
        
        public const string BTN_ID_FTUE_RESULTS_BACK = "Arrow";
        
        /// <summary>
        /// Holds the same string as BTN_ID_QUICK_GAME_IN_MENU, so the two compare equal and either
        /// one matches the same identifier.
        /// </summary>
        public const string BTN_ID_QUICK_GAME_DIS_IN_MENU = "btn-quick_game";
        
        public const string BTN_ID_QUICK_GAME_IN_MENU = "btn-quick_game";
        
        public const string BTN_ID_QUICK_GAME_STATS_PANEL = "StatsIconSprite";
        
        public const string BTN_ID_TOP_UI_PROFILE_PANEL = "PlayerFrameSprite";
        
        public const string BTN_ID_LUCKY_SPIN = "wheel";
        
        public const string BTN_ID_MAIN_MENU_PROFILE_PANEL = "profile-frame";
        
        public const string BTN_ID_PROFILE_PANEL_PETBOT_BTN = "perks_btn";
        
        public const string BTN_ID_PETBOT_PANEL_SLOTH_BTN = "PetbotPanel_petbotSelection-TimeExtraSecondsEnd";
        
        public const string BTN_ID_PETBOT_INFO_PANEL_UPGRADE_BTN = "upgrade_btn";
        
        public const string BTN_ID_PETBOT_INFO_PANEL_EQUIP_BTN = "equip_btn";
        
        public const string BTN_ID_PETBOT_PROMO_PANEL_BTN = "btn_ok";
        
        public const string BTN_ID_LEVEL_UP_OK = "btnOk";

        
        public const string TOOLTIP_HOOK_DIFFICULTY_LEVEL = "TooltipHook_difficulty";
        
        
        /// <summary>
        /// The VAR_ID_ keys name dimension variables rather than buttons, so they are not
        /// interchangeable with the BTN_ID_ values above.
        /// </summary>
        public const string VAR_ID_QUICK_GAME_BTN_DIMENSIONS = "quick_game_btn_overlay_dimensions";
        
        public const string VAR_ID_PETBOT_PANEL_SLOTH_BTN_DIMENSIONS = "petbot_panel_sloth_btn_overlay_dimensions";
        
        public const string VAR_ID_PROFILE_PANEL_BTN_DIMENSIONS = "profile_btn_overlay_dimensions";
        
        public const string VAR_ID_STATUS_BAR_DIMENSIONS = "status_bar_overlay_dimensions";
    }
}
