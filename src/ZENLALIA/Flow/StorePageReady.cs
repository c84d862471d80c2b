/*
 * Event object with a fixed identifier that carries a store page name, set once at construction
 * and read back through its property.
 */
using UnityEngine;

using ValleRia.Events;

namespace ZENLALIA.Flow {
    public class StorePageReady : Event {
		
		public const string EVENT_ID = "StorePageReady";

        private string m_storePageName;

        public StorePageReady(string _storePageName)
            : base(EVENT_ID)
        {
            m_storePageName = _storePageName;
        }

        public string StorePageName {
            get { return m_storePageName; }
        }


	}


}
