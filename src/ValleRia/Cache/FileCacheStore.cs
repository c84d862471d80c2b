/*
 * Persists cache entries as one file per key under a directory. Each file holds the write time in
 * ticks followed by the serialized string. Failures while storing or reading are caught instead of
 * thrown.
 */
using System;
using System.Collections.Generic;
using ValleRia.Core;
using ValleRia.StlAbstraction;
using StreamReader = System.IO.StreamReader;


namespace  ValleRia.Cache
{
	public class FileCacheStore : ICacheStore
	{
		protected string m_dirPath;

		public FileCacheStore(string _dirPath)
		{
			m_dirPath = _dirPath;
		}


		public void SetPath(string _path)
		{
			m_dirPath = _path;
		}


		//ICacheStore
		public void Store(CacheEntry _entry)
		{
			string fullPath = PathForKey(_entry.Key);
			try
			{
				Directory.CreateDirectory(System.IO.Path.GetDirectoryName(fullPath));
				File.Delete(fullPath);

				// The stored timestamp is the moment of writing, not the entry's SavedAt, so a
				// later read reports this time.
				long ticks = DateTime.Now.Ticks;
				using(var writer = new System.IO.BinaryWriter(File.Create(fullPath)))
				{
					writer.Write(ticks);
					writer.Write(_entry.SerializedObject);
				}
			}
			catch(Exception _err)
			{
				SW.Logger.Error("Cannot write entry with key:" + _entry.Key + " to file cache at path:" + fullPath, new Dictionary<string, object>() {
					{ "exception", _err }
				});
			}
		}


		//ICacheStore
		public CacheEntry this[string _key]
		{
			get
			{
				string fullPath = PathForKey(_key);
				try
				{
					using(var reader = new System.IO.BinaryReader(File.Open(fullPath, FileMode.Open)))
					{
						long ticks = reader.ReadInt64();
						string serializedObj = reader.ReadString();

						const DateTimeKind dateTimeKind = DateTimeKind.Local;
						return new CacheEntry(_key, serializedObj, new DateTime(ticks, dateTimeKind) );
					}
				}
				catch (Exception)
				{
					// Any read failure, such as a truncated file, yields a placeholder flagged
					// deleted and invalid, which Cache.Get treats as a miss.
					return new CacheEntry(_key, string.Empty) { IsDeleted = true, IsInvalid = true };
				}
			}
		}


		//ICacheStore
		public void Remove(string _key)
		{
			File.Delete(PathForKey(_key));
		}



		protected string PathForKey(string _key)
		{
			// Keys are flattened into a single file name: ".." becomes "__" and "/" becomes "_".
			// So "user/profile" maps to the directory plus "/user_profile".
			return m_dirPath + "/" + _key.Replace("..","__").Replace("/","_");
		}
	}
}
