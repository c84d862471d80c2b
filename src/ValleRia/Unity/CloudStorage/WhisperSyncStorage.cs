/*
 * Exposes the ICloudStorage surface for a Whispersync store and raises DataUpdated events through
 * its own dispatcher. A caller hands a state dispatcher to SetStateDispatcher, which registers
 * this object as a listener so notify receives game-service init results. notify records in
 * m_initialized whether the service started with Whispersync enabled. Get without a default throws
 * KeyNotFoundException when the key is reported missing, while Get with a default returns it for a
 * missing key or a failed read.
 */
using static ValleRia.Core.SW;
using ValleRia.CloudStorage;
using System.Collections.Generic;
using ValleRia.CloudStorage.Events;
using ValleRia.Events;
using ValleRia.Games.Gamification;

namespace ValleRia.Unity.CloudStorage
{
    public class WhisperSyncStorage : EventDispatcher, ICloudStorage, IEventReceiver
    {
        private bool m_initialized;
        private IEventDispatcher m_whispersynStateDispatcher;

        public WhisperSyncStorage ()
        {
	}

    /* Set dispatcher that will inform StorageMmanager when storage state changes */
    public void SetStateDispatcher(IEventDispatcher _dispatcher)
    {
        m_whispersynStateDispatcher = _dispatcher;
        m_whispersynStateDispatcher.AddListener(this);
    }

    public T Get<T> (string _key) 
    {
        if (Exists (_key, false)) {
            return UnsafeGet<T> (_key);
        } else {
            throw new KeyNotFoundException ();
        }
    }

    public T Get<T> (string _key, T _default) 
    {
        // Any exception type is swallowed here, so a read failure looks the same to the caller as
        // a missing key.
        if (Exists (_key, false))
            try {
                return UnsafeGet<T> (_key);
            } catch (System.Exception) {
                return _default;
            }
        else {
            return _default;
        }
    }

    public bool Exists(string _key) 
    {
        return Exists(_key, true);
    }

    public bool Exists(string _key, bool _safe) 
    {
        return false;
    }

	public void	Set		(string _key, string _val) 
	{
	}

	public void Set		(string _key, int _val) 
	{
	}

	public void Set		(string _key, float _val) 
	{
	}

	public void Set		(string _key, uint _val) 
	{
	}

	public void Set		(string _key, long _val) 
	{
	}

	public void Remove	(string _key) 
	{
            Logger.Warning("Cannot remove value for "+_key+", WhispersyncStorage does not support this yet.");
	}

	public void Clear	() 
	{
            Logger.Warning("Cannot clear all values, WhispersyncStorage does not support this yet.");
	}



        public string CloudToken
        {
            get
            {
                throw new System.NotImplementedException();
            }
        }

        private T UnsafeGet<T> (string _key) 
        {
            return default(T);
        }

        private void OnDiskWriteComplete() 
	{
		// The list of changed keys is empty, so listeners learn only that data changed and the
		// reason.
		DispatchEvent(new DataUpdated( DataChangeReason.ServerChange, new List<string>() ));
	}

	private void OnFirstSync() 
	{
		DispatchEvent(new DataUpdated( DataChangeReason.InitialSync, new List<string>() ));
	}

        public void notify(Event _event)
        {
            bool _success = true;      //  True is the default value passed if result is not explicitly sent so we do the same

            if (_event.type == "GameServiceInitResult")
            {
                // Both casts are explicit: a different event class or config type throws, while a
                // null Config leaves m_initialized false.
                GameServiceInitResult settings = (GameServiceInitResult)_event;
                GameCircleConfig _config = (GameCircleConfig)settings.Config;
                // All three must hold: e.g. Success true with EnableWhisperSync false gives false.
                m_initialized = settings.Success && _config != null && _config.EnableWhisperSync == _success;
            }
        }
    }
}
