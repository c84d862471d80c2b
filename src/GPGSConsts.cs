/// <summary>
/// Holds string identifiers for achievements and leaderboards as compile-time constants, so callers
/// refer to a member name instead of repeating the literal. Each value is its member name in upper
/// case followed by "_ID", for example achievement_shadowplayer maps to
/// "ACHIEVEMENT_SHADOWPLAYER_ID". Because these are const fields, their values are copied into each
/// calling assembly at compile time, so changing one takes effect there only after that code is
/// rebuilt.
/// </summary>
public static class GPGSConsts
{
    /// <summary>
    /// Achievement and leaderboard members are mixed together rather than grouped, so searching by
    /// the achievement_ or leaderboard_ prefix is the way to find every member of one kind.
    /// </summary>
    public const string achievement_ultrachromatic = "ACHIEVEMENT_ULTRACHROMATIC_ID";
    /// <summary>
    /// Every leaderboard here has a partner whose name adds an _elite suffix, giving seventeen base
    /// boards and seventeen elite boards.
    /// </summary>
    public const string leaderboard_label_it = "LEADERBOARD_LABEL_IT_ID";
    public const string achievement_blazing_fast = "ACHIEVEMENT_BLAZING_FAST_ID";
    public const string leaderboard_anagram = "LEADERBOARD_ANAGRAM_ID";
    public const string leaderboard_what_has_changed = "LEADERBOARD_WHAT_HAS_CHANGED_ID";
    public const string achievement_no_more_bricks_in_the_wall = "ACHIEVEMENT_NO_MORE_BRICKS_IN_THE_WALL_ID";
    /// <summary>
    /// An elite partner may sit next to its base board, as leaderboard_anagram_elite does, or far
    /// from it, as leaderboard_solo_elite does, well before leaderboard_solo.
    /// </summary>
    public const string leaderboard_anagram_elite = "LEADERBOARD_ANAGRAM_ELITE_ID";
    public const string achievement_and_nothing_else_matters = "ACHIEVEMENT_AND_NOTHING_ELSE_MATTERS_ID";
    public const string leaderboard_size_matters = "LEADERBOARD_SIZE_MATTERS_ID";
    /// <summary>
    /// Renaming a member changes only the C# name, while its string value stays as written until
    /// edited separately, so code that compares against the value itself is not affected by a
    /// rename.
    /// </summary>
    public const string achievement_mnemmonic_tonic = "ACHIEVEMENT_MNEMMONIC_TONIC_ID";
    public const string achievement_paranoid_android = "ACHIEVEMENT_PARANOID_ANDROID_ID";
    public const string leaderboard_speed_match_elite = "LEADERBOARD_SPEED_MATCH_ELITE_ID";
    public const string leaderboard_word_length = "LEADERBOARD_WORD_LENGTH_ID";
    public const string leaderboard_wheel_of_colors_elite = "LEADERBOARD_WHEEL_OF_COLORS_ELITE_ID";
    public const string achievement_the_match_maker = "ACHIEVEMENT_THE_MATCH_MAKER_ID";
    public const string leaderboard_solo_elite = "LEADERBOARD_SOLO_ELITE_ID";
    public const string leaderboard_points_of_view_elite = "LEADERBOARD_POINTS_OF_VIEW_ELITE_ID";
    public const string leaderboard_sculpt_away = "LEADERBOARD_SCULPT_AWAY_ID";
    public const string leaderboard_matching_ends = "LEADERBOARD_MATCHING_ENDS_ID";
    public const string leaderboard_sculpt_away_elite = "LEADERBOARD_SCULPT_AWAY_ELITE_ID";
    public const string leaderboard_missing_tiles = "LEADERBOARD_MISSING_TILES_ID";
    /// <summary>
    /// Eighteen achievement members are declared, and none of them has an _elite partner the way
    /// leaderboards do.
    /// </summary>
    public const string achievement_prime_number_hunter = "ACHIEVEMENT_PRIME_NUMBER_HUNTER_ID";
    public const string achievement_bresmalc_uurg = "ACHIEVEMENT_BRESMALC_UURG_ID";
    public const string achievement_crafty_craftsman = "ACHIEVEMENT_CRAFTY_CRAFTSMAN_ID";
    public const string achievement_expialidociouser = "ACHIEVEMENT_EXPIALIDOCIOUSER_ID";
    public const string leaderboard_scrolling_silhouettes_elite = "LEADERBOARD_SCROLLING_SILHOUETTES_ELITE_ID";
    public const string leaderboard_chase_the_numbers_elite = "LEADERBOARD_CHASE_THE_NUMBERS_ELITE_ID";
    public const string achievement_the_right_perspective = "ACHIEVEMENT_THE_RIGHT_PERSPECTIVE_ID";
    public const string leaderboard_scrambled_words = "LEADERBOARD_SCRAMBLED_WORDS_ID";
    public const string leaderboard_scrolling_silhouettes = "LEADERBOARD_SCROLLING_SILHOUETTES_ID";
    public const string leaderboard_logic_tiles = "LEADERBOARD_LOGIC_TILES_ID";
    public const string achievement_better_than_a_compass = "ACHIEVEMENT_BETTER_THAN_A_COMPASS_ID";
    public const string leaderboard_label_it_elite = "LEADERBOARD_LABEL_IT_ELITE_ID";
    public const string leaderboard_solo = "LEADERBOARD_SOLO_ID";
    public const string leaderboard_what_has_changed_elite = "LEADERBOARD_WHAT_HAS_CHANGED_ELITE_ID";
    public const string leaderboard_size_matters_elite = "LEADERBOARD_SIZE_MATTERS_ELITE_ID";
    public const string achievement_the_unscrambler = "ACHIEVEMENT_THE_UNSCRAMBLER_ID";
    public const string leaderboard_directions = "LEADERBOARD_DIRECTIONS_ID";
    public const string leaderboard_chase_the_numbers = "LEADERBOARD_CHASE_THE_NUMBERS_ID";
    public const string achievement_label_lover = "ACHIEVEMENT_LABEL_LOVER_ID";
    public const string leaderboard_logic_tiles_elite = "LEADERBOARD_LOGIC_TILES_ELITE_ID";
    public const string leaderboard_directions_elite = "LEADERBOARD_DIRECTIONS_ELITE_ID";
    public const string leaderboard_matching_ends_elite = "LEADERBOARD_MATCHING_ENDS_ELITE_ID";
    public const string leaderboard_points_of_view = "LEADERBOARD_POINTS_OF_VIEW_ID";
    public const string achievement_booles_best_buddy = "ACHIEVEMENT_BOOLES_BEST_BUDDY_ID";
    public const string leaderboard_scrambled_words_elite = "LEADERBOARD_SCRAMBLED_WORDS_ELITE_ID";
    public const string achievement_all_by_myself = "ACHIEVEMENT_ALL_BY_MYSELF_ID";
    public const string leaderboard_missing_tiles_elite = "LEADERBOARD_MISSING_TILES_ELITE_ID";
    public const string leaderboard_wheel_of_colors = "LEADERBOARD_WHEEL_OF_COLORS_ID";
    public const string leaderboard_speed_match = "LEADERBOARD_SPEED_MATCH_ID";
    public const string achievement_shadowplayer = "ACHIEVEMENT_SHADOWPLAYER_ID";
    /// <summary>
    /// The class is static and holds only constants, so there is no state to set up and no instance
    /// can be created.
    /// </summary>
    public const string leaderboard_word_length_elite = "LEADERBOARD_WORD_LENGTH_ELITE_ID";
}
