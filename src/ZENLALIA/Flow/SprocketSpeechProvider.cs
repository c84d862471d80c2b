/*
 * Maps moments of the game flow (main menu, single game intro, daily boost, results) to
 * localization keys for the mascot's speech lines and to the names of the sounds played with them.
 * Text methods return keys, many built by filling a "{0}" format with a difficulty suffix, a game
 * index or a random variant number; each sound method returns one of the SND_ names. Results
 * methods ask the shared weight calculator for the most important result attribute and switch on
 * it. The text and sound variants each query the calculator separately. Instruction text is
 * resolved through TextManager so its length can pick a short or long sound.
 */
namespace ZENLALIA.Flow 
{
    using System.Collections.Generic;

    public static class SprocketSpeechProvider
    {
        /// <summary>
        /// Speech keys: those holding "{0}" are formats completed by string.Format, and the rest
        /// are returned as they are.
        /// </summary>
        private static string kSprocketFirstIntro = "sprocket_first_introduction";

        private static string kQuickGameIntroFormat = "sprocket_single_game_intro_{0}";

        private static string kDailyBoostGameIntroFormat = "sprocket_daily_boost_intro_{0}";

        /// <summary>
        /// Filled with a variant number from GetRandomLemmaFromCollection, e.g.
        /// "sprocket_results-2".
        /// </summary>
        private static string kSingleGameResultsFormat = "sprocket_results-{0}";

        private static string kDailyBoostResultsComplete = "sprocket_results_dailyboost_complete";

        private static string kCompositeResultsPerformance = "sprocket_results_composite_performance_good";

        private static string kDailyBoostResultsComeBack = "sprocket_results_dailyboost_come_back";
        
        /// <summary>
        /// The single-game result formats end in "-{0}", so the chosen variant number becomes the
        /// last character of the key, which the sound helpers read back.
        /// </summary>
        private static string kSingleGameResultsFirstTimeDecent = "sprocket_results_first_time_decent-{0}";

        private static string kSingleGameResultsFirstTimeGreat = "sprocket_results_first_time_great-{0}";

        private static string kSingleGameResultsAnyTimeDecent = "sprocket_results_any_time_decent-{0}";

        private static string kSingleGameResultsAnyTimeGreat = "sprocket_results_any_time_great-{0}";

        private static string kSingleGameResultsInsaneFirstTime = "sprocket_results_insane_round_first_time";

        private static string kSingleGameResultsInsane = "sprocket_results_insane_round";

        private static string kSingleGameResultsBestScore = "sprocket_results_best_score";

        private static string kSingleGameResultsBestStars = "sprocket_results_best_stars";

        private static string kSingleGameResultsNewRank = "sprocket_results_new_skill_rank";


        /// <summary>
        /// Composite (whole-session) result formats, each drawn from two variants by
        /// GetCompositeResultsPerformance.
        /// </summary>
        private static string kCompositeResultsFirstTimeDecent = "sprocket_composite_results_first_time_decent-{0}";

        private static string kCompositeResultsFirstTimeGreat = "sprocket_composite_results_first_time_great-{0}";

        private static string kCompositeResultsFirstTimeAmazing = "sprocket_composite_results_first_time_amazing-{0}";

        private static string kCompositeResultsAnyTimeDecent = "sprocket_composite_results_any_time_decent-{0}";

        private static string kCompositeResultsAnyTimeGreat = "sprocket_composite_results_any_time_great-{0}";

        private static string kCompositeResultsAnyTimeAmazing = "sprocket_composite_results_any_time_amazing-{0}";

        private static string kCompositeResultsAllInsane = "sprocket_composite_results_all_insane";

        /// <summary>
        /// Filled with a minigame ID, e.g. "Solo" gives "msg_instr_Solo".
        /// </summary>
        private static string kInstructionsFormat = "msg_instr_{0}";

        /// <summary>
        /// Difficulty suffixes placed into kQuickGameIntroFormat by GetSingleGameIntro;
        /// kDiffTypeDefault covers every difficulty other than Relaxed and Insane.
        /// </summary>
        private static string kDiffTypeDefault = "timed";

        private static string kDiffTypeRelaxed = "relaxed";

        private static string kDiffTypeInsane = "insane";

        private static string kSprocketMainMenuFirst1 = "sprocket_main_menu_first_introduction_1";

        private static string kSprocketMainMenuFirst2 = "sprocket_main_menu_first_introduction_2";

        private static string kSprocketMainMenuSubsequent = "sprocket_main_menu_subsequent_introduction";

        private static string kSprocketMainMenuSubsequentPersonalized = "sprocket_main_menu_subsequent_introduction_personalized";

        private static string kSprocketMainMenuSubsequentDailyBoostReady = "sprocket_main_menu_subsequent_daily_boost_ready";

        /// <summary>
        /// Shared by all calls; GetRandomLemmaFromCollection draws every text variant number from
        /// it.
        /// </summary>
        private static System.Random s_random = new System.Random();

        /// <summary>
        /// One calculator instance serves every results method, both for text and for sound.
        /// </summary>
        private static ResultsAttributeWeightCalculator s_weightCalculator = new ResultsAttributeWeightCalculator();





        /// <summary>
        /// Sound names; the digit-suffixed ones are the variants that the text-driven helpers
        /// choose between.
        /// </summary>
        private const string SND_SPROCKET_PLEASED1 = "SND_SPROCKET_PLEASED1";
        private const string SND_SPROCKET_PLEASED2 = "SND_SPROCKET_PLEASED2";

        private const string SND_SPROCKET_ECSTATIC1 = "SND_SPROCKET_ECSTATIC1";
        private const string SND_SPROCKET_ECSTATIC2 = "SND_SPROCKET_ECSTATIC2";

        private const string SND_SPROCKET_ENTHUSIASTIC1 = "SND_SPROCKET_ENTHUSIASTIC1";
        private const string SND_SPROCKET_ENTHUSIASTIC2 = "SND_SPROCKET_ENTHUSIASTIC2";

        private const string SND_SPROCKET_INSTRUCTIONS_SHORT1 = "SND_SPROCKET_INSTRUCTIONS_SHORT1";
        private const string SND_SPROCKET_INSTRUCTIONS_SHORT2 = "SND_SPROCKET_INSTRUCTIONS_SHORT2";

        private const string SND_SPROCKET_INSTRUCTIONS_LONG1 = "SND_SPROCKET_INSTRUCTIONS_LONG1";
        private const string SND_SPROCKET_INSTRUCTIONS_LONG2 = "SND_SPROCKET_INSTRUCTIONS_LONG2";
        /// <summary>
        /// Prefixes without a digit: GetSprocketInstructionsSoundName appends "1" or "2", producing
        /// the same strings as the SHORT1/SHORT2 and LONG1/LONG2 names above.
        /// </summary>
        private const string SND_SPROCKET_INSTRUCTIONS_SHORT = "SND_SPROCKET_INSTRUCTIONS_SHORT";
        private const string SND_SPROCKET_INSTRUCTIONS_LONG  = "SND_SPROCKET_INSTRUCTIONS_LONG";

        private const string SND_SPROCKET_FACE_TAP  = "SND_SPROCKET_FACE_TAP";
        private const string SND_SPROCKET_HELLO     = "SND_SPROCKET_HELLO";





        /// <summary>
        /// Returns the two first-visit lines in playing order, in a new list on each call.
        /// </summary>
        public static IList<string> GetMainMenuFirstIntro()
        {
            return new List<string> 
            { 
                SprocketSpeechProvider.kSprocketMainMenuFirst1,                
                SprocketSpeechProvider.kSprocketMainMenuFirst2
            };
        }

        /// <summary>
        /// Sounds for the two first-visit lines, in the same order as GetMainMenuFirstIntro.
        /// </summary>
        public static IList<string> GetSprocketSoundMainMenuFirstTime()
        {
            return new List<string> 
            { 
                SprocketSpeechProvider.SND_SPROCKET_HELLO,
                SprocketSpeechProvider.SND_SPROCKET_INSTRUCTIONS_SHORT2
            };
        }

        public static string GetMainMenuSubsequentIntro()
        {
            return SprocketSpeechProvider.kSprocketMainMenuSubsequent;
        }

        public static string GetMainMenuSubsequentIntroPersonalized()
        {
            return SprocketSpeechProvider.kSprocketMainMenuSubsequentPersonalized;
        }

        /// <summary>
        /// Fixed key for a main-menu visit when the daily boost is ready; which of the
        /// subsequent-visit keys applies is decided by the caller.
        /// </summary>
        public static string GetMainMenuSubsequentDailyBoostReady()
        {
            return SprocketSpeechProvider.kSprocketMainMenuSubsequentDailyBoostReady;
        }

        public static string GetSprocketSoundMainMenuSubsequent()
        {
            return SprocketSpeechProvider.SND_SPROCKET_INSTRUCTIONS_SHORT1;
        }

        /// <summary>
        /// Picks the suffix from the difficulty and fills the format, e.g. Relaxed gives
        /// "sprocket_single_game_intro_relaxed" and any unlisted difficulty gives
        /// "sprocket_single_game_intro_timed". The result is a one-element list.
        /// </summary>
        public static IList<string> GetSingleGameIntro(PlayDifficultyType _diffType)
        {
            string diffKey = null;
            switch (_diffType)
            {
                case PlayDifficultyType.Relaxed:
                    {
                        diffKey = SprocketSpeechProvider.kDiffTypeRelaxed;
                        break;
                    }
                case PlayDifficultyType.Insane:
                    {
                        diffKey = SprocketSpeechProvider.kDiffTypeInsane;
                        break;
                    }
                default: diffKey = SprocketSpeechProvider.kDiffTypeDefault; break;
            }

            return new List<string>
            {
                string.Format(SprocketSpeechProvider.kQuickGameIntroFormat, diffKey)
            };
        }

        /// <summary>
        /// Same three-way split as GetSingleGameIntro: Relaxed pairs with a short sound, Insane
        /// with LONG1, and every other difficulty with LONG2.
        /// </summary>
        public static string GetSprocketSoundSingleGameIntro(PlayDifficultyType _diffType)
        {
            switch (_diffType)
            {
                case PlayDifficultyType.Relaxed:
                    {
                        return SprocketSpeechProvider.SND_SPROCKET_INSTRUCTIONS_SHORT2;
                    }
                case PlayDifficultyType.Insane:
                    {
                        return SprocketSpeechProvider.SND_SPROCKET_INSTRUCTIONS_LONG1;
                    }
                default:
                    {
                        return SprocketSpeechProvider.SND_SPROCKET_INSTRUCTIONS_LONG2;                       
                    }
            }
        }

        /// <summary>
        /// One-element list with the fixed first-introduction key; its sound comes from
        /// GetSprocketSoundFirstEverDailyBoostIntro.
        /// </summary>
        public static IList<string> GetFirstEverDailyBoostIntro()
        {
            return new List<string>
            {
                SprocketSpeechProvider.kSprocketFirstIntro
            };
        }

        public static string GetSprocketSoundFirstEverDailyBoostIntro()
        {
            return SprocketSpeechProvider.SND_SPROCKET_INSTRUCTIONS_LONG1;
        }

        /// <summary>
        /// The index is inserted without a range check, e.g. 2 gives
        /// "sprocket_daily_boost_intro_2", even where GetSprocketSoundDailyBoostGameIntro has no
        /// sound for it.
        /// </summary>
        public static IList<string> GetDailyBoostGameIntro(int _gameIndex)
        {
            return new List<string>
            {
                string.Format(SprocketSpeechProvider.kDailyBoostGameIntroFormat, _gameIndex)
            };

        }

        /// <summary>
        /// Only indices 0 to 3 have a sound; any other index returns null, so callers must handle a
        /// line with no sound.
        /// </summary>
        public static string GetSprocketSoundDailyBoostGameIntro(int _gameIndex)
        {
            switch (_gameIndex)
            {
                case 0: return SprocketSpeechProvider.SND_SPROCKET_INSTRUCTIONS_LONG2;
                case 1: return SprocketSpeechProvider.SND_SPROCKET_INSTRUCTIONS_SHORT1;
                case 2: return SprocketSpeechProvider.SND_SPROCKET_INSTRUCTIONS_SHORT1;
                case 3: return SprocketSpeechProvider.SND_SPROCKET_INSTRUCTIONS_LONG1;
                default: return null;
            }
        }

        /// <summary>
        /// Builds a language-specific key, e.g. "msg_instr_Solo_" followed by the current words
        /// language, and looks it up with the plain key's translation as the second argument. The
        /// plain key is translated on every call, before the language-specific lookup runs.
        /// </summary>
        public static string GetInstructions(string _minigame)
        {
            var key = string.Format(SprocketSpeechProvider.kInstructionsFormat, _minigame);
            var localizedKey = string.Format("{0}_{1}", key, TextManager.GetCurrentWordsLanguage());
            return TextManager.Translate(localizedKey, TextManager.Translate(key));
        }
        
        /// <summary>
        /// One-element list with one of three variants chosen at random, e.g. "sprocket_results-3".
        /// </summary>
        public static IList<string> GetSingleGameResultsIntro()
        {
            return new List<string> 
            { 
                SprocketSpeechProvider.GetRandomLemmaFromCollection(
                    SprocketSpeechProvider.kSingleGameResultsFormat, 
                    3)
            };
        }

        /// <summary>
        /// Turns the best attribute into a key: the first-time and any-time results draw a random
        /// variant (AnyTimeDecent from 2, the others from 3), while insane, score and rank results
        /// give fixed keys. NothingSignificant and any attribute without a case, such as the
        /// composite-only FirstTimeAmazing, return null, meaning no line is spoken.
        /// </summary>
        public static string GetSingleGameResultsPerformance(GameResultInfo _results, IPlaySessionInfoProvider _sessionInfo)
        {
            var bestAttribute = SprocketSpeechProvider.s_weightCalculator.GetSingleResultsBestAttribute(_results, _sessionInfo);

            // The log message is built from the attribute object's string form.
            ValleRia.Logging.Logger.Info(" Best attribute found:" + bestAttribute, null);

            switch (bestAttribute.MostImportantAttribute)
            {
                case ImportantResultAttribute.FirstTimeDecent:
                    {
                        return SprocketSpeechProvider.GetRandomLemmaFromCollection(
                            SprocketSpeechProvider.kSingleGameResultsFirstTimeDecent, 
                            3);
                    }

                case ImportantResultAttribute.FirstTimeGreat:
                    {
                        return SprocketSpeechProvider.GetRandomLemmaFromCollection(
                            SprocketSpeechProvider.kSingleGameResultsFirstTimeGreat, 
                            3);
                    }

                case ImportantResultAttribute.AnyTimeDecent:
                    {
                        return SprocketSpeechProvider.GetRandomLemmaFromCollection(
                            SprocketSpeechProvider.kSingleGameResultsAnyTimeDecent, 
                            2);
                    }

                case ImportantResultAttribute.AnyTimeGreat:
                    {
                        return SprocketSpeechProvider.GetRandomLemmaFromCollection(
                            SprocketSpeechProvider.kSingleGameResultsAnyTimeGreat, 
                            3);
                    }

                case ImportantResultAttribute.InsaneRound:
                    {
                        return SprocketSpeechProvider.kSingleGameResultsInsane;
                    }

                case ImportantResultAttribute.FirstInsaneRound:
                    {
                        return SprocketSpeechProvider.kSingleGameResultsInsaneFirstTime;
                    }

                case ImportantResultAttribute.NothingSignificant:
                    {
                        return null;
                    }

                case ImportantResultAttribute.Score:
                    {
                        return SprocketSpeechProvider.kSingleGameResultsBestScore;
                    }

                case ImportantResultAttribute.SkillRank:
                    {
                        return SprocketSpeechProvider.kSingleGameResultsNewRank;
                    }

                default:
                    {
                        return null;
                    }
            }
        }

        /// <summary>
        /// Computes the best attribute again instead of receiving it. _text is read only for
        /// FirstTimeDecent and FirstTimeGreat, where its last character picks the sound variant.
        /// AnyTimeDecent, AnyTimeGreat and unlisted attributes fall to default and return null.
        /// </summary>
        public static string GetSingleGameResultsPerformanceSoundName(GameResultInfo _results, 
            IPlaySessionInfoProvider _sessionInfo, string _text)
        {
            var bestAttribute = SprocketSpeechProvider.s_weightCalculator.GetSingleResultsBestAttribute(_results, _sessionInfo);

            ValleRia.Logging.Logger.Info(" Best attribute found:" + bestAttribute, null);

            switch (bestAttribute.MostImportantAttribute)
            {
                case ImportantResultAttribute.FirstTimeDecent:
                    {
                        return GetFirstTimeDecentSoundName(_text);
                    }

                case ImportantResultAttribute.FirstTimeGreat:
                    {
                        return GetFirstTimeGreatSoundName(_text);
                    }

                case ImportantResultAttribute.InsaneRound:
                    {
                        return SprocketSpeechProvider.SND_SPROCKET_ECSTATIC2;
                    }

                case ImportantResultAttribute.FirstInsaneRound:
                    {
                        return SprocketSpeechProvider.SND_SPROCKET_ECSTATIC2;
                    }

                case ImportantResultAttribute.NothingSignificant:
                    {
                        return null;
                    }

                case ImportantResultAttribute.Score:
                    {
                        return SprocketSpeechProvider.SND_SPROCKET_ENTHUSIASTIC2;
                    }

                case ImportantResultAttribute.SkillRank:
                    {
                        return SprocketSpeechProvider.SND_SPROCKET_ENTHUSIASTIC1;
                    }

                default:
                    {
                        return null;
                    }
            }
        }

        /// <summary>
        /// Reads the last character of _text, so _text must be non-empty. For
        /// "sprocket_results_first_time_decent-2" it is "2", giving PLEASED2; "1" and any other
        /// character, such as the "3" of a third variant, give PLEASED1.
        /// </summary>
        private static string GetFirstTimeDecentSoundName(string _text)
        {
            string outputString = _text[_text.Length - 1].ToString();
            switch(outputString)
            {
                case "1":
                    return SprocketSpeechProvider.SND_SPROCKET_PLEASED1;
                case "2":
                    return SprocketSpeechProvider.SND_SPROCKET_PLEASED2;
            }         

            return SprocketSpeechProvider.SND_SPROCKET_PLEASED1;
        }

        /// <summary>
        /// Same last-character rule as GetFirstTimeDecentSoundName: "2" gives ENTHUSIASTIC2, while
        /// "1" and any other character give ENTHUSIASTIC1.
        /// </summary>
        private static string GetFirstTimeGreatSoundName(string _text)
        {
            string outputString = _text[_text.Length - 1].ToString();
            switch (outputString)
            {
                case "1":
                    return SprocketSpeechProvider.SND_SPROCKET_ENTHUSIASTIC1;
                case "2":
                    return SprocketSpeechProvider.SND_SPROCKET_ENTHUSIASTIC2;
            }

            return SprocketSpeechProvider.SND_SPROCKET_ENTHUSIASTIC1;
        }

        /// <summary>
        /// Maps format numbers 1, 2 and 3 to their sounds; 0, negative or larger values fall back
        /// to SHORT1.
        /// </summary>
        public static string GetSprocketResultsIntroSoundName(int _format)
        {
            switch(_format)
            {
                case 1: return SprocketSpeechProvider.SND_SPROCKET_INSTRUCTIONS_SHORT1;
                case 2: return SprocketSpeechProvider.SND_SPROCKET_INSTRUCTIONS_LONG1;
                case 3: return SprocketSpeechProvider.SND_SPROCKET_INSTRUCTIONS_SHORT2;                
            }

            return SprocketSpeechProvider.SND_SPROCKET_INSTRUCTIONS_SHORT1;
        }

        /// <summary>
        /// The Solo game's translated instructions serve as the length reference: this game's
        /// instructions are compared against them, and the outcome picks a short or long
        /// instruction sound. Both texts come from GetInstructions in the current language.
        /// </summary>
        public static string GetSprocketInstructionSoundName(string _gameID)
        {
            string instructions = SprocketSpeechProvider.GetInstructions(_gameID);
            int instructionsLength = instructions.Length;
            string soloInstructions = SprocketSpeechProvider.GetInstructions("Solo");
            int soloLength = soloInstructions.Length;

            bool IsInstructionSoundShort = SprocketSpeechProvider.IsSprocketSoundShort(instructionsLength, soloLength);

            string instruction = GetSprocketInstructionsSoundName(IsInstructionSoundShort);

            return instruction;
        }

        private static string GetSprocketInstructionsSoundName(bool _short)
        {
            // The int overload of Range excludes its upper bound, so rand is 1 or 2, e.g.
            // "SND_SPROCKET_INSTRUCTIONS_LONG" plus 2 gives "SND_SPROCKET_INSTRUCTIONS_LONG2".
            int rand = UnityEngine.Random.Range(1, 3);
            string output = _short ? 
                SprocketSpeechProvider.SND_SPROCKET_INSTRUCTIONS_SHORT : SprocketSpeechProvider.SND_SPROCKET_INSTRUCTIONS_LONG;

            string path = output + rand;
            return path;
        }

        /// <summary>
        /// A message counts as short only when it is strictly below the reference length plus the
        /// configured offset. With a reference of 120 characters and an offset of 30, a
        /// 149-character message is short and a 150-character one is long. The offset is read from
        /// Vars on every call.
        /// </summary>
        private static bool IsSprocketSoundShort(int _messageLength, int _shortLength)
        {
            int lengthOffset = Vars.i.GetInt("minigame_sprocket_instructions_length_offset");
            if (_messageLength >= (_shortLength + lengthOffset)) return false;
            return true;
        }

        /// <summary>
        /// One-element list with the fixed completion key, paired with the LONG2 sound from
        /// GetSprocketSoundDailyBoostResultsComplete.
        /// </summary>
        public static IList<string> GetDailyBoostResultsComplete()
        {
            return new List<string>
            {
                SprocketSpeechProvider.kDailyBoostResultsComplete
            };
        }

        public static string GetSprocketSoundDailyBoostResultsComplete()
        {
            return SprocketSpeechProvider.SND_SPROCKET_INSTRUCTIONS_LONG2;
        }

        /// <summary>
        /// Each attribute with a case here draws one of two variants, except AllInsane, which has a
        /// single fixed key. Attributes without a case, such as NothingSignificant, Score,
        /// SkillRank and InsaneRound, leave attribute null.
        /// </summary>
        public static IList<string> GetCompositeResultsPerformance(IList<GameResultInfo> _results, 
            IPlaySessionInfoProvider _sessionInfo, IProgressStatsProvider _statsProvider, SessionState _sessionState)
        {
            var bestAttribute = SprocketSpeechProvider.s_weightCalculator.GetCompositeResultsBestAttribute(
                _results, _sessionInfo, _statsProvider, _sessionState);

            ValleRia.Logging.Logger.Info(" Best attribute found:" + bestAttribute, null);

            var res = new List<string>();

            string attribute = null;

            switch (bestAttribute.MostImportantAttribute)
            {
                case ImportantResultAttribute.FirstTimeDecent:
                    {
                        attribute = SprocketSpeechProvider.GetRandomLemmaFromCollection(
                            SprocketSpeechProvider.kCompositeResultsFirstTimeDecent,
                            2);
                        break;
                    }

                case ImportantResultAttribute.FirstTimeGreat:
                    {
                        attribute = SprocketSpeechProvider.GetRandomLemmaFromCollection(
                            SprocketSpeechProvider.kCompositeResultsFirstTimeGreat,
                            2);
                        break;
                    }

                case ImportantResultAttribute.FirstTimeAmazing:
                    {
                        attribute = SprocketSpeechProvider.GetRandomLemmaFromCollection(
                            SprocketSpeechProvider.kCompositeResultsFirstTimeAmazing,
                            2);
                        break;
                    }

                case ImportantResultAttribute.AnyTimeDecent:
                    {
                        attribute = SprocketSpeechProvider.GetRandomLemmaFromCollection(
                            SprocketSpeechProvider.kCompositeResultsAnyTimeDecent,
                            2);
                        break;
                    }

                case ImportantResultAttribute.AnyTimeGreat:
                    {
                        attribute = SprocketSpeechProvider.GetRandomLemmaFromCollection(
                            SprocketSpeechProvider.kCompositeResultsAnyTimeGreat,
                            2);
                        break;
                    }

                case ImportantResultAttribute.AnyTimeAmazing:
                    {
                        attribute = SprocketSpeechProvider.GetRandomLemmaFromCollection(
                            SprocketSpeechProvider.kCompositeResultsAnyTimeAmazing,
                            2);
                        break;
                    }

                case ImportantResultAttribute.AllInsane:
                    {
                        attribute = SprocketSpeechProvider.kCompositeResultsAllInsane;
                        break;
                    }
            }

            if (attribute != null)
            {
                res.Add(attribute);
            }

            // Returns null rather than an empty list when no line was chosen, so callers test for
            // null.
            return res.Count > 0 ? res : null;
        }

        /// <summary>
        /// Queries the calculator again, without logging. Only four attributes carry a sound, so
        /// the AnyTime attributes produce a line in GetCompositeResultsPerformance but null here.
        /// </summary>
        public static string GetSprocketSoundCompositeResultsPerfomance(IList<GameResultInfo> _results, 
            IPlaySessionInfoProvider _sessionInfo, IProgressStatsProvider _statsProvider, SessionState _sessionState)
        {
            var bestAttribute = SprocketSpeechProvider.s_weightCalculator.GetCompositeResultsBestAttribute(
                _results, _sessionInfo, _statsProvider, _sessionState);

            switch (bestAttribute.MostImportantAttribute)
            {
                case ImportantResultAttribute.FirstTimeDecent:
                    {
                        return SprocketSpeechProvider.SND_SPROCKET_PLEASED1;
                    }

                case ImportantResultAttribute.FirstTimeGreat:
                    {
                        return SprocketSpeechProvider.SND_SPROCKET_ENTHUSIASTIC2;
                    }

                case ImportantResultAttribute.FirstTimeAmazing:
                    {
                        return SprocketSpeechProvider.SND_SPROCKET_ECSTATIC1;
                    }

                case ImportantResultAttribute.AllInsane:
                    {
                        return SprocketSpeechProvider.SND_SPROCKET_ECSTATIC2;
                    }
            }

            return null;
        }

        /// <summary>
        /// One-element list with the fixed come-back key, paired with the LONG1 sound from
        /// GetSprocketSoundDailyBoostOutro.
        /// </summary>
        public static IList<string> GetDailyBoostOutro()
        {
            return new List<string>
            {
                SprocketSpeechProvider.kDailyBoostResultsComeBack
            };
        }

        public static string GetSprocketSoundDailyBoostOutro()
        {
            return SprocketSpeechProvider.SND_SPROCKET_INSTRUCTIONS_LONG1;
        }

        /// <summary>
        /// The upper bound of Next is exclusive, so adding 1 gives numbers from 1 to _total
        /// inclusive. For example, with _total 2 and the format
        /// "sprocket_composite_results_any_time_great-{0}" the result ends in "-1" or "-2".
        /// </summary>
        private static string GetRandomLemmaFromCollection(string _format, int _total)
        {
            // We start it from 1.
            var rand = SprocketSpeechProvider.s_random.Next(1, _total + 1);
            return string.Format(_format, rand);
        }
    }
}
