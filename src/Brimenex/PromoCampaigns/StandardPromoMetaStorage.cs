/*
 * Keeps promo metadata as serialized strings in an injected persistent storage, keyed by id, plus
 * a comma-joined index of every promo event id under a single storage key. Completed events are
 * tracked instead in a user game metric, also comma-joined, and replaced whole through an
 * "update_user_metric" command. Active events are the indexed ids minus the completed ones, each
 * resolved back to its metadata. Ids whose metadata is missing or not event metadata are logged
 * and left out. Since both lists are comma-joined, an id containing a comma would split into
 * several entries.
 */
using System.Collections.Generic;
using System.Linq;

using ValleRia.Logging;
using ValleRia.Utils.String;
using ValleRia.PersistentStorage;
using ValleRia.PromoCampaigns;

using Brimenex.Commands;
using Brimenex.Core;
using Brimenex.GameMetrics;

namespace Brimenex.PromoCampaigns
{
    public class StandardPromoMetaStorage : IPromoMetaStorage, IPromoMetaProvider
    {
        /// <summary>
        /// Storage key under which the comma-joined index of all promo event ids is kept.
        /// </summary>
        private const string kAllEventsKeys = "sw_all_promo_events";

        /// <summary>
        /// Game metric holding the comma-joined ids of completed promo events.
        /// </summary>
        private const string kCompletedEventsMetric = "lum_completed_promo_events";
        
        /// <summary>
        /// Dependencies: User data, Game Metrics, Development-Environment
        /// </summary>
        public StandardPromoMetaStorage(IPersistentStorage _storage)
        { m_storage = _storage; }
        
        public IList<PromoEvent> ActiveEvents
        { 
            get {
                List<PromoEvent> promoEvents = new List<PromoEvent>();
                
                foreach(string eventID in ActivePromoEventIDs)
                {
                    PromoEventMeta meta = GetMeta<PromoEventMeta>(eventID);
                    // GetMeta<T> yields null both for absent metadata and for metadata that is not
                    // a PromoEventMeta, so both cases land in this error branch.
                    if(meta != null){ promoEvents.Add(new PromoEvent(eventID, meta)); }
                    else
                    { Luminus.Logger.Error("Could not find meta info for promo: " + eventID + ". We cannot add this promo event to the list of active events.");}
                }
                
                return promoEvents;
            }
        }
        
        public IList<string> CompletedEventIDs
        {
            get {
                string rawData = Luminus.Instance.GameMetricsMgr.GetMetric<string>(kCompletedEventsMetric, string.Empty);
                // An unset metric reads as an empty string, and RemoveEmptyEntries turns it into
                // an empty list rather than one blank id.
                return rawData.Split(",", System.StringSplitOptions.RemoveEmptyEntries).ToList();
            }
        }
        
        public AbstractPromoMeta GetMeta(string _id)
        {
            // A null default marks an id with nothing stored, which is why the null check follows.
            string serializedMeta = m_storage.Get<string>(_id, null);
            
            if(serializedMeta == null)
            {
                Logger.Info(" GetMeta(" + _id + ") --> " + serializedMeta);
                return null;
            }

            AbstractPromoMeta promoMeta = PromoMetaFactory.CreateMeta(PromoUtils.UnserializeMeta(serializedMeta));
            if(promoMeta == null)
            { Luminus.Logger.Error("Could not find meta info for promo: " + _id + ". Will return null."); }
            
            return promoMeta;
        }
        
        public T GetMeta<T>(string _id) where T: AbstractPromoMeta
        {
            // The "as" cast returns null when the stored metadata is of another type instead of
            // throwing.
            return GetMeta(_id) as T;
        }
        
        public void AddMeta(string _id, AbstractPromoMeta _meta)
        {
            string serializedMeta = PromoUtils.SerializeMeta(_meta);
            if(serializedMeta == null)
            {
                Logger.Error("Cannot store promo meta for '" + _id + "', there was a problem while serializing.");
                return;
            }
            
            m_storage.Set(_id, serializedMeta);
            Logger.Info(" AddedMeta(" + _id + ") --> " + serializedMeta);
            
            // Only event metadata joins the index, so other metadata can be fetched by id but
            // never appears among events.
            if(_meta is PromoEventMeta)
            {
                // Make sure it's added to the list of all events
                IList<string> allPromoEvents = AllPromoEventIDs;
                if(!allPromoEvents.Contains(_id)){ allPromoEvents.Add(_id); }
                
                // The whole index is rewritten each time; re-adding an existing id stores the same
                // list again.
                m_storage.Set(kAllEventsKeys, allPromoEvents.Join(","));
            }
        }
        
        public void MarkPromoComplete(string _id)
        {
            IList<string> completedPromoEvents = CompletedEventIDs;
            // The duplicate check keeps the metric free of repeats, because REPLACE overwrites the
            // whole stored value.
            if(!completedPromoEvents.Contains(_id)){ completedPromoEvents.Add(_id); }

            Luminus.Instance.ExecuteCommand(
                new BasicCommand(
                    "update_user_metric",
                    new MetricStateParams(
                        MetricModifyAction.REPLACE,
                        kCompletedEventsMetric,
                        completedPromoEvents.Join(",")
                    )
                )
            );
        }
        
        public IList<string> AllPromoEventIDs
        {
            get {
                string rawData = m_storage.Get<string>(kAllEventsKeys, string.Empty);
                return rawData.Split(",", System.StringSplitOptions.RemoveEmptyEntries).ToList();
            }
        }
        
        public IList<string> ActivePromoEventIDs
        {
            // A set difference: for all ids "a,b,c" with "b" completed, the result is "a,c", and
            // duplicate ids in the index collapse to one.
            get { return AllPromoEventIDs.Except(CompletedEventIDs).ToList(); }
        }

        private IPersistentStorage m_storage;
    }
}
