/*
 * Parses serialized player history from JSON with TinyJSON into a HistoryEntryCollection. The
 * top-level object maps UNIX-timestamp keys to entries. Each entry may hold a minigames,
 * categories and global section, and each section has its own parse method. Absent numeric fields
 * fall back to -1, and an absent minigame skill rank falls back to Beginner.
 */
using System;
using System.Collections.Generic;
using ValleRia.Utils.Date;
using TinyJSON;
using Brimenex.ThirdParty.TinyJSON;


namespace ZENLALIA
{
    namespace History
    {
        public class JSONUnserializer : IHistoricalDataUnserializer
        {
            public JSONUnserializer()
            { }


            public HistoryEntryCollection ParseSerializedData(string _serialized)
            {
                // The as-cast expects a top-level JSON object whose keys are the entry timestamps.
                var entryCollectionData = JSON.Load(_serialized) as ProxyObject;
                return ParseEntryCollection(entryCollectionData);
            }



            public HistoryEntryCollection ParseEntryCollection(ProxyObject _data)
            {
                var allEntries = new List<HistoryEntry>();

                foreach(var entry in _data) {
                    // Each key is a timestamp in string form, so "123232990" becomes the long
                    // 123232990 and DateUtils then turns it into a DateTime. A key that is not a
                    // whole number makes Convert.ToInt64 throw.
                    long dateTimestamp = Convert.ToInt64(entry.Key);
                    DateTime entryDate = DateUtils.dateFromUNIXTimestamp(dateTimestamp);

                    HistoryEntry historyEntry = ParseEntry(entry.Value as ProxyObject, entryDate);

                    allEntries.Add(historyEntry);
                }

                // Entries keep the order in which the object yields its keys, and nothing is
                // sorted here.
                return new HistoryEntryCollection(allEntries);
            }

            public HistoryEntry ParseEntry(ProxyObject _data, DateTime _date)
            {
                // A missing section leaves that part null in the HistoryEntry. The
                // HistoryEntry(DateTime) constructor differs, since it creates empty collections.
                MinigameEntryCollection minigamesCollection = null;
                CategoryEntryCollection categoriesCollection = null;
                GlobalHistoryEntry globalEntry = null;

                if(_data.HasKey("minigames")) {
                    // A value that is not an object becomes null through the as-cast, and
                    // ParseMinigames then returns an empty collection.
                    var minigamesData = _data.GetValue("minigames") as ProxyObject;
                    minigamesCollection = ParseMinigames(minigamesData);
                }

                if(_data.HasKey("categories")) {
                    var categoriesData = _data.GetValue("categories") as ProxyObject;
                    categoriesCollection = ParseSkillCategories(categoriesData);
                }

                if(_data.HasKey("global")) {
                    // A non-object global value becomes null, and ParseGlobal returns null for it.
                    var globalData = _data.GetValue("global") as ProxyObject;
                    globalEntry = ParseGlobal(globalData);
                }


                return new HistoryEntry(minigamesCollection, categoriesCollection, globalEntry, _date);
            }

            /// <summary>
            /// Builds one MinigameHistoryEntry per key of the object and uses the key as the game
            /// ID.
            /// </summary>
            public MinigameEntryCollection ParseMinigames(ProxyObject _data)
            {
                var allEntries = new List<MinigameHistoryEntry>();

                if(_data == null) {
                    return new MinigameEntryCollection(allEntries);
                }

                foreach(var gameID in _data) {
                    var gameKey = gameID.Key;
                    // A value that is not an object makes ParseMinigame return null, and that null
                    // is still added to the list.
                    var gameData = _data[gameKey] as ProxyObject;

                    MinigameHistoryEntry entry = ParseMinigame(gameKey, gameData);

                    allEntries.Add(entry);
                }

                return new MinigameEntryCollection(allEntries);
            }

            public CategoryEntryCollection ParseSkillCategories(ProxyObject _data)
            {
                var allCategories = new List<SkillCategoryHistoryEntry>();

                if(_data == null) {
                    return new CategoryEntryCollection(allCategories);
                }

                foreach(var category in _data) {
                    var categoryKey = category.Key;
                    var categoryData = _data[categoryKey] as ProxyObject;

                    SkillCategoryHistoryEntry entry = ParseSkillCategory(categoryKey, categoryData);

                    allCategories.Add(entry);
                }

                return new CategoryEntryCollection(allCategories);
            }

            /// <summary>
            /// Reads score, skill_index and skill_rank, and fills in defaults for any that are
            /// missing.
            /// </summary>
            public MinigameHistoryEntry ParseMinigame(string _gameID, ProxyObject _data)
            {
                if(_data == null) {
                    return null;
                }

                // A value of -1 marks an absent score or skill index.
                int score = -1;
                int index = -1;
                SkillRank rank = SkillRank.Beginner;

                if(_data.HasKey("score")) {
                    // ProxyNumber converts implicitly to int, so "score": 3478 gives 3478.
                    score = (ProxyNumber)_data.GetValue("score");
                }

                if(_data.HasKey("skill_index")) {
                    index = (ProxyNumber)_data.GetValue("skill_index");
                }

                if(_data.HasKey("skill_rank")) {
                    ProxyNumber rankNumber = (ProxyNumber)_data.GetValue("skill_rank");
                    // The stored number is mapped back to a SkillRank, which MinigameHistoryEntry
                    // writes out through GetRankValue.
                    rank = SkillRankUtils.GetRankByValue(rankNumber);
                }

                var minigameEntry = new MinigameHistoryEntry(_gameID, score, index, rank);
                return minigameEntry;
            }

            /// <summary>
            /// Reads only skill_index, so any skill_rank inside category data is ignored.
            /// </summary>
            public SkillCategoryHistoryEntry ParseSkillCategory(string _categoryID, ProxyObject _data)
            {
                if(_data == null) {
                    return null;
                }

                int index = -1;

                if(_data.HasKey("skill_index")) {
                    index = (ProxyNumber)_data.GetValue("skill_index");
                }

                var categoryEntry = new SkillCategoryHistoryEntry(_categoryID, index);
                return categoryEntry;
            }

            /// <summary>
            /// Each absent field stays -1. For example, an object holding only "level": 4 yields
            /// level 4, xp -1 and overall index -1.
            /// </summary>
            public GlobalHistoryEntry ParseGlobal(ProxyObject _data)
            {
                if(_data == null) {
                    return null;
                }

                int level = -1;
                int xp = -1;
                int overallIndex = -1;

                if(_data.HasKey("level")) {
                    level = (ProxyNumber)_data.GetValue("level");
                }

                if(_data.HasKey("xp")) {
                    xp = (ProxyNumber)_data.GetValue("xp");
                }

                if(_data.HasKey("overall_index")) {
                    overallIndex = (ProxyNumber)_data.GetValue("overall_index");
                }

                return new GlobalHistoryEntry(level, xp, overallIndex);
            }

        }
    }
}
