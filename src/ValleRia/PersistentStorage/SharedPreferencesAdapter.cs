/*
 * Stores typed key-value pairs in an Android SharedPreferences file through Unity's Java bridge,
 * behind IPersistentStorage. A static constructor fetches the preferences object and one editor
 * from the current activity, and every instance shares both. Each Set writes through the editor
 * and calls apply straight away, while Get checks contains first and then picks the matching typed
 * getter in UnsafeGet. Types that SharedPreferences lacks are mapped: uint and DateTime go through
 * longs, byte arrays through Base64 strings. Off Android, writes do nothing and Exists reports
 * false, so Get without a default throws and Get with a default returns it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ValleRia.Utils.Date;

namespace ValleRia.PersistentStorage
{
    public class SharedPreferencesAdapter : IPersistentStorage, IReadOnlyPersistentStorage
    {
        private const string FileName = "SW_SharedPreferencesFile";
        private const int MODE_PRIVATE = 0;
        private static AndroidJavaObject s_sharedPreferences;
        private static AndroidJavaObject s_preferencesEditor;

        /// <summary>
        /// On non-Android platforms this returns early and both static fields stay null, which is
        /// why every member re-checks the platform before touching them.
        /// </summary>
        static SharedPreferencesAdapter()
        {
            if (IsInvalidPlatform())
                return;
            AndroidJavaClass _unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject _currentActivity = _unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            // Opens the named file in private mode; the single editor taken from it is reused for
            // all later writes.
            s_sharedPreferences = _currentActivity.Call<AndroidJavaObject>("getSharedPreferences", FileName, MODE_PRIVATE);
            s_preferencesEditor = s_sharedPreferences.Call<AndroidJavaObject>("edit");
        }

        public SharedPreferencesAdapter()
        {
        }

        /// <summary>
        /// Throws KeyNotFoundException when contains reports the key missing, which includes every
        /// non-Android platform.
        /// </summary>
        public T Get<T>(string _key)
        {
            if (Exists(_key))
            {
                return UnsafeGet<T>(_key);
            }
            else
            {
                throw new KeyNotFoundException();
            }
        }

        /// <summary>
        /// Only the presence check decides whether _default is returned; the stored value's type is
        /// not consulted.
        /// </summary>
        public T Get<T>(string _key, T _default)
        {
            if (Exists(_key))
            {
                return UnsafeGet<T>(_key);
            }
            else
            {
                return _default;
            }
        }

        public bool Exists(string _key)
        {
            if (IsInvalidPlatform())
                return false;

            return s_sharedPreferences.Call<bool>("contains", _key);
        }

        /// <summary>
        /// Always throws NotSupportedException, so stored keys cannot be enumerated through this
        /// adapter.
        /// </summary>
        public IEnumerable<string> AllKeys
        {
            get
            {
                throw new NotSupportedException("AllKeys is not supported by SharedPreferencesAdapter.");
            }

        }

        public void Set(string _key, string _val)
        {
            if (IsInvalidPlatform())
                return;

            // putString returns the editor for chaining; that result is discarded and Apply
            // commits the change.
            s_preferencesEditor.Call<AndroidJavaObject>("putString", _key, _val);
            Apply();
        }

        public void Set(string _key, int _val)
        {
            if (IsInvalidPlatform())
                return;

            s_preferencesEditor.Call<AndroidJavaObject>("putInt", _key, _val);
            Apply();
        }

        public void Set(string _key, float _val)
        {
            if (IsInvalidPlatform())
                return;

            s_preferencesEditor.Call<AndroidJavaObject>("putFloat", _key, _val);
            Apply();
        }

        public void Set(string _key, uint _val)
        {
            if (IsInvalidPlatform())
                return;

            // Every uint fits in a Java long, so widening loses nothing; UnsafeGet narrows it
            // back.
            s_preferencesEditor.Call<AndroidJavaObject>("putLong", _key, (long)_val);
            Apply();
        }

        public void Set(string _key, long _val)
        {
            if (IsInvalidPlatform())
                return;

            s_preferencesEditor.Call<AndroidJavaObject>("putLong", _key, _val);
            Apply();
        }

        public void Set(string _key, byte[] _val)
        {
            if (IsInvalidPlatform())
                return;

            // Stored as Base64 text, e.g. bytes {1, 2, 3} become "AQID", and decoded again in
            // UnsafeGet.
            string _base64Str = Convert.ToBase64String(_val);
            s_preferencesEditor.Call<AndroidJavaObject>("putString", _key, _base64Str);
            Apply();
        }

        public void Set(string _key, DateTime _val)
        {
            if (IsInvalidPlatform())
                return;

            // The long from DateUtils.GetUNIXTimestamp is what gets stored; reading rebuilds the
            // date with dateFromUNIXTimestamp.
            long _unixTimestamp = DateUtils.GetUNIXTimestamp(_val);
            s_preferencesEditor.Call<AndroidJavaObject>("putLong", _key, _unixTimestamp);
            Apply();
        }

        public void	Remove(string _key)
        {
            if (IsInvalidPlatform())
                return;

            s_preferencesEditor.Call<AndroidJavaObject>("remove", _key);
            Apply();
        }

        public void Clear()
        {
            if (IsInvalidPlatform())
                return;

            // Clears every key in this preferences file, not only keys written through this
            // adapter.
            s_preferencesEditor.Call <AndroidJavaObject>("clear");
            Apply();
        }

        /// <summary>
        /// Called only after Exists confirmed the key, so each getter's default argument is just a
        /// fallback. T is compared by exact type, so int? or any unlisted type reaches the
        /// NotSupportedException branch.
        /// </summary>
        private T UnsafeGet<T>(string _key)
        {
            object _result;

            if (typeof(T) == typeof(string))
            {
                _result = s_sharedPreferences.Call<string>("getString", _key, null);
            }
            else if (typeof(T) == typeof(int))
            {
                _result = s_sharedPreferences.Call<int>("getInt", _key, 0);
            }
            else if (typeof(T) == typeof(float))
            {
                _result = s_sharedPreferences.Call<float>("getFloat", _key, 0.0f);
            }
            else if (typeof(T) == typeof(long))
            {
                _result = s_sharedPreferences.Call<long>("getLong", _key, 0L);
            }
            else if (typeof(T) == typeof(uint))
            {
                // Narrowed from long; any value written by the uint Set fits, so it round-trips
                // unchanged.
                _result = (uint)s_sharedPreferences.Call<long>("getLong", _key, 0L);
            }
            else if (typeof(T) == typeof(byte[]))
            {
                string _base64Str = s_sharedPreferences.Call<string>("getString", _key, string.Empty);
                _result = Convert.FromBase64String(_base64Str);
            }
            else if (typeof(T) == typeof(DateTime))
            {
                long _unixTimestamp = s_sharedPreferences.Call<long>("getLong", _key, 0L);
                _result = ValleRia.Utils.Date.DateUtils.dateFromUNIXTimestamp(_unixTimestamp);
            }
            else
            {
                throw new NotSupportedException("Type " + typeof(T) + " not supported");
            }

            // _result holds a boxed value of exactly T, so this cast back to T succeeds.
            return (T)_result;
        }
        
        /// <summary>
        /// Commits the editor's pending changes; Set, Remove and Clear each call it right after
        /// their edit.
        /// </summary>
        private void Apply()
        {
            if (IsInvalidPlatform())
                return;

            s_preferencesEditor.Call("apply");
        }

        private static bool IsInvalidPlatform()
        {
            // Any platform other than Android counts as invalid, including the Unity editor.
            return UnityEngine.Application.platform != RuntimePlatform.Android;
        }

    }
}
