/*
 * One cached value: a key, a serialized string and the time it was saved. Mutable flags let
 * lookups mark an entry as coming from defaults, no longer valid, or deleted.
 */
using System;

namespace  ValleRia.Cache
{
	public class CacheEntry
	{
		private string m_key;
		private DateTime m_savedAt;
		
        private string m_serializedObject;

		/// <summary>
		/// Stamps the entry with the current local time.
		/// </summary>
		public CacheEntry(string _key, string _obj) : this(_key, _obj, DateTime.Now)
		{
		}


        public CacheEntry(string _key, string _obj, DateTime _savedAt)
        {
			m_key = _key;
			m_serializedObject = _obj;
			m_savedAt = _savedAt;
		}


		public string Key
		{
			get { return m_key; }
		}


		public DateTime SavedAt
		{
			get { return m_savedAt; }
		}


        public string SerializedObject
        {
            get { return m_serializedObject; }
        }


		public bool IsDefault { get; set; }
		public bool IsInvalid { get; set; }
		public bool IsDeleted { get; set; }
	}
}
