/*
 * Sorts a copy of the entries by date, then folds each entry into the kept entry before it when
 * both fall on the same day. Merging changes the earlier entry's parts in place: skill values take
 * the newer data, while score and XP keep the higher value. The resulting list replaces the
 * original collection's entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValleRia.Utils.Date;


namespace ZENLALIA
{
    namespace History
    {
        /// <summary>
        /// Filter that ensures only one entry per day exists in the collection. (Some game devices may send several entries in one day, e.g. many consecutive small sessions).
        /// </summary>
        public class OnePerDayCollectionFilter : IHistoricalEntryCollectionFilter
        {
            public OnePerDayCollectionFilter()
            { }


            public void FilterCollection(HistoryEntryCollection _original)
            {
                var copy = _original.Entries.ToList();

                // The sort is ascending, so same-day entries end up adjacent. List.Sort is not
                // stable, so entries with identical timestamps may swap their relative order.
                copy.Sort((HistoryEntry e1, HistoryEntry e2) => {
                    return e1.EntryDate.CompareTo(e2.EntryDate);
                });


                HistoryEntryCollection reformedCollection = new HistoryEntryCollection(new List<HistoryEntry>());
                HistoryEntry previousEntry = null;

                foreach(var entry in copy) {
                    var merged = CheckMergeEntries(entry, previousEntry);

                    // HistoryEntry defines no Equals, so this is an object check against the
                    // entries kept so far.
                    if(!reformedCollection.Entries.Contains(merged)) {  //Entry was merged if Contains == true
                        reformedCollection.Add(merged);
                    }

                    // The merged entry becomes the comparison base, so a third entry from the same
                    // day also folds into that day's first entry. For example, entries at 09:00,
                    // 14:00 and 20:00 on one day end as one entry dated 09:00.
                    previousEntry = merged;
                }

                _original.Entries = reformedCollection.Entries;
            }


            /// <summary>
            /// Returns the current entry when there is no previous entry or when the days differ.
            /// Otherwise it merges the current entry into the previous one and returns the previous
            /// one, which keeps the previous date.
            /// </summary>
            private HistoryEntry CheckMergeEntries(HistoryEntry _currentEntry, HistoryEntry _previousEntry)
            {
                if(_previousEntry == null) {
                    return _currentEntry;
                }

                bool sameDayEntry = IsInSameDay(_currentEntry.EntryDate, _previousEntry.EntryDate);

                if(!sameDayEntry) {
                    return _currentEntry;
                }


                CheckMergeMinigameEntries(_previousEntry.MinigameEntries, _currentEntry.MinigameEntries);
                CheckMergeCategoryEntries(_previousEntry.SkillCategoryEntries, _currentEntry.SkillCategoryEntries);
                CheckMergeGlobalEntries(_previousEntry.GlobalEntry, _currentEntry.GlobalEntry);

                return _previousEntry;  //Return the one from the reformed collection.
            }


            private void CheckMergeMinigameEntries(MinigameEntryCollection _previous, MinigameEntryCollection _new)
            {
                // A game the previous entry lacks is added by reference, so both entries then
                // share that MinigameHistoryEntry object.
                foreach(var newGameEntry in _new.Entries) {
                    var gameInAnterior = _previous.GetMinigameEntry(newGameEntry.GameID);

                    if(gameInAnterior == null) {
                        _previous.Add(newGameEntry);    //Game was not in previous entry, add it.
                        continue;
                    }

                    CheckMergeMinigameEntry(gameInAnterior, newGameEntry);
                }
            }

            /// <summary>
            /// Uses the same scheme as for minigames: unknown category IDs are added, and known
            /// ones take the newer skill index.
            /// </summary>
            private void CheckMergeCategoryEntries(CategoryEntryCollection _basicCollection, CategoryEntryCollection _additionalCollection)
            {
                foreach(var categoryAdded in _additionalCollection.Entries) {
                    var categoryInBasic = _basicCollection.GetCategoryEntry(categoryAdded.CategoryID);

                    if(categoryInBasic == null) {
                        _basicCollection.Add(categoryAdded);
                        continue;
                    }

                    CheckMergeCategoryEntry(categoryInBasic, categoryAdded);
                }
            }

            /// <summary>
            /// Level and overall index take the newer values, while XP keeps the larger one. For
            /// example, a previous xp of 245 and a new xp of 679 give 679.
            /// </summary>
            private void CheckMergeGlobalEntries(GlobalHistoryEntry _prevEntry, GlobalHistoryEntry _newEntry)
            {
				_prevEntry.Level = _newEntry.Level;
				_prevEntry.OverallIndex = _newEntry.OverallIndex;
				
				if(_newEntry.XP > _prevEntry.XP)
				{
					_prevEntry.XP = _newEntry.XP;
				}			
            }

            private void CheckMergeMinigameEntry(MinigameHistoryEntry _prevEntry, MinigameHistoryEntry _newEntry)
            {
                // Scores of 3908 and then 3478 on one day keep 3908, but the skill index and rank
                // still come from the later entry.
                _prevEntry.DifficultySkillIndex = _newEntry.DifficultySkillIndex;
                _prevEntry.DifficultySkillRank = _newEntry.DifficultySkillRank;

                //Score is the higher value of both.
                if(_newEntry.Score > _prevEntry.Score) {
                    _prevEntry.Score = _newEntry.Score;
                }
            }

            private void CheckMergeCategoryEntry(SkillCategoryHistoryEntry _entry1, SkillCategoryHistoryEntry _entry2)
            {
                //Just assign the more recent skill index (previous one may be outdated).
                _entry1.DifficultySkillIndex = _entry2.DifficultySkillIndex;
            }


            /// <summary>
            /// Two times count as the same day when DateUtils gives them the same start-of-day
            /// timestamp.
            /// </summary>
            private bool IsInSameDay(DateTime _date1, DateTime _date2)
            {
                return DateUtils.GetStartOfDayTimestamp(_date1) == DateUtils.GetStartOfDayTimestamp(_date2);
            }

        }
    }
}
