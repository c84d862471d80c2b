using ValleRia.Utils.Date;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ValleRia.PersistentStorage
{
	/// <summary>
	/// This is a persistent storage class for Unity. It allows usage of simple 
	/// getters like Get("example_key") and Set("example_key"). It wraps calls 
	/// to PlayerPrefs.
	/// </summary>
	/// <example><code>
	/// PlayerPrefsAdapter storage = new PlayerPrefsAdapter();
	/// 
	/// Debug.Log(storage.Exists("some_key")); // Prints "false"
	/// 
	/// storage.Set("some_key", "some_value");
	/// Debug.Log(storage.Exists("some_key")); // Prints "true"
	/// storage.Get&lt;string&gt;("some_key"); // Returns "some_value"
	/// storage.Remove("some_key"); 
	/// Debug.Log(storage.Exists("some_key")); // Prints "false"
	/// 
	/// storage.Set( "count", (uint)421 );
	/// Debug.Log ("The value of '" + storage.Get&lt;uint&gt;("count"));
	/// storage.Set( "uint_max", uint.MaxValue );
	/// Debug.Log ("The value of '" + storage.Get&lt;uint&gt;("uint_max"));
	/// storage.Set( "big_num", Int32.MaxValue * 2L );
	/// Debug.Log ("The value of '" + storage.Get&lt;long&gt;("big_num"));
	/// </code></example>
	public class PlayerPrefsAdapter : IPersistentStorage
	{
		#region Constructor
		
		public PlayerPrefsAdapter ()
		{
		}
		
		#endregion

		#region IPersistentStorage interface
		/// <summary>
		/// Throws KeyNotFoundException if the key is missing; a wrong type throws
		/// NotSupportedException or fails to parse.
		/// </summary>
		public T Get<T> (string _key)
		{
			if (this.Exists (_key)) {
				return UnsafeGet<T>(_key);
			} else {
				throw new KeyNotFoundException();
			}
		}
		
		public T Get<T> (string _key, T _default)
		{
			if (this.Exists (_key)) {
				return UnsafeGet<T>(_key);
			} else {
				return _default;
			}
		}
		
		public bool Exists (string _key)
		{
			return PlayerPrefs.HasKey (_key);
		}
		
		/// <summary>
		/// PlayerPrefs cannot list its keys, so this always throws.
		/// </summary>
		public IEnumerable<string> AllKeys
		{
			get { throw new NotSupportedException("PlayerPrefs do not expose the names of the keys, so this property is not implemented."); }
		}

		public void Set (string _key, string _val)
		{
			PlayerPrefs.SetString (_key, _val);
		}
		
		public void Set (string _key, int _val)
		{
			PlayerPrefs.SetInt (_key, _val);
		}
		
		public void Set (string _key, float _val)
		{
			PlayerPrefs.SetFloat (_key, _val);
		}
		
		/// <summary>
		/// Kept as text because PlayerPrefs ints are signed 32-bit; uint.MaxValue (4294967295)
		/// would not fit.
		/// </summary>
		public void Set (string _key, uint _val)
		{
			PlayerPrefs.SetString (_key, _val.ToString ());
		}

		public void Set (string _key, long _val)
		{
			PlayerPrefs.SetString (_key, _val.ToString ());
		}
		
		public void Set (string _key, byte[] _val)
		{
			var val = Convert.ToBase64String(_val);
			PlayerPrefs.SetString (_key, val);
		}
		
		/// <summary>
		/// Kept as a Unix timestamp in text, so reading needs Get&lt;DateTime&gt;, which parses it
		/// back as a long.
		/// </summary>
		public void Set (string _key, DateTime _val)
		{
			var val = DateUtils.GetUNIXTimestamp(_val);
			PlayerPrefs.SetString (_key, val.ToString());
		}
		
		public void Remove (string _key)
		{
			PlayerPrefs.DeleteKey (_key);
		}
		
		public void Clear ()
		{
			PlayerPrefs.DeleteAll ();
		}
		
		#endregion
		
		#region Private methods

		/// <summary>
		/// The type asked for must match how the value was stored; for example, reading a uint key
		/// with int looks up an int slot, not the stored text.
		/// </summary>
		private T UnsafeGet<T> (string _key)
		{
			object retVal = null;
			if (typeof(T) == typeof(string)) {
				retVal = PlayerPrefs.GetString (_key);
			} else if (typeof(T) == typeof(int)) {
				retVal = PlayerPrefs.GetInt (_key);
			} else if (typeof(T) == typeof(float)) {
				retVal = PlayerPrefs.GetFloat (_key);
			} else if (typeof(T) == typeof(long)) {
				retVal = Convert.ToInt64(PlayerPrefs.GetString (_key), 10);
			} else if (typeof(T) == typeof(uint)) {
				retVal = Convert.ToUInt32(PlayerPrefs.GetString (_key), 10);
			} else if (typeof(T) == typeof(byte[])) {
				var val = PlayerPrefs.GetString(_key);
				retVal = Convert.FromBase64String(val);
			} else if (typeof(T) == typeof(DateTime)) {
				retVal = DateUtils.dateFromUNIXTimestamp(UnsafeGet<long>(_key));
			} else {
				throw new NotSupportedException ("Type " + typeof(T) + " not supported");
			}
			return (T)retVal;
		}
		
		#endregion
	}
}
