/*
 * Persistent key-value store that keeps each value as a text file named after its key. The file
 * sits in a subdirectory of the base path named after the value's type, and a file-based index
 * under "__index__" records each key's type. Writes go through SetValue, which creates the type
 * directory, writes the text and then updates the index. Reads locate the file by the requested
 * type and convert the text back. Exists, AllKeys and Remove consult the index, so the index and
 * the type directories must stay in step.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using ValleRia.IO;
using ValleRia.Events;
using ValleRia.Utils.String;
using ValleRia.Utils.Date;
using StlFile = ValleRia.StlAbstraction.File;
using StlDirectory = ValleRia.StlAbstraction.Directory;

namespace ValleRia.PersistentStorage
{
    public class MultiFileBasedPersistentStorage : IPersistentStorage
    {
        private IPathProvider m_basePathProvider;
        private IStorageIndex m_index;

        public MultiFileBasedPersistentStorage(string _basePath) :
            this(new FixedPathProvider(_basePath))
        {
        }

        public MultiFileBasedPersistentStorage(IPathProvider _pathProvider) 
        {
            m_basePathProvider = _pathProvider;
            // The index lives under its own "__index__" path, composed with the base path
            // provider.
            m_index = new FileBasedStorageIndex(new ComposablePathProvider(m_basePathProvider, new FixedPathProvider("__index__")));

            // Only the base directory is created here; each type directory appears on the first
            // write of that type.
            CheckCreateBaseDirectory();
        }

        public T Get<T>(string _key)
        {
            return Get(_key, default(T));
        }

        public T Get<T>(string _key, T _default)
        {
            // The path depends on T. A key written as int and read as string looks in the string
            // directory, finds no file and returns the default, even though Exists reports the
            // key.
            var path = GetKeyPathByType<T>(_key);
            if (!StlFile.Exists(path))
            {
                return _default;
            }
            var val = StlFile.ReadAllText(path);
            // Stored text that StringUtils.Convert cannot turn into T also yields the default
            // instead of an exception.
            try
            {
                var convertedVal = StringUtils.Convert<T>(val);
                return convertedVal;
            }
            catch (Exception)
            {
            }
            return _default;
        }

        public bool Exists(string _key)
        {
            return m_index.Exists(_key);
        }

        public IEnumerable<string> AllKeys
        {
            get
            {
                return m_index.AllKeys;
            }
        }

        public void Set(string _key, string _val)
        {
            SetValue<string>(_key, _val);
        }

        public void Set(string _key, int _val)
        {
            SetValue<int>(_key, _val.ToString());
        }

        public void Set(string _key, float _val)
        {
            SetValue<float>(_key, _val.ToString());
        }

        public void Set(string _key, uint _val)
        {
            SetValue<uint>(_key, _val.ToString());
        }

        public void Set(string _key, long _val)
        {
            SetValue<long>(_key, _val.ToString());
        }

        public void Set(string _key, byte[] _val)
        {
            // Bytes are stored as their UTF-8 decoded text in the bytearray directory.
            SetValue<byte[]>(_key, Encoding.UTF8.GetString(_val));
        }

        public void Set(string _key, DateTime _val)
        {
            // Dates are stored as the text of their UNIX timestamp.
            SetValue<DateTime>(_key, _val.GetUNIXTimestamp().ToString());
        }

        public void Remove(string _key)
        {
            // The index supplies the type directory the value was written to; a key unknown to the
            // index makes the call a no-op.
            var type = m_index.GetType(_key);

            if (null == type)
            {
                return;
            }

            StlFile.Delete(GetKeyPathByType(_key, type));
            m_index.Remove(_key);
        }

        public void Clear()
        {
            // Each known type directory is deleted recursively, then the index is emptied.
            foreach (var typeAndName in m_typeNames)
            {
                var path = GetPath(typeAndName.Value);
                if (StlDirectory.Exists(path))
                {
                    StlDirectory.Delete(path, true);
                }
            }
            m_index.Clear();
        }

        #region details

        /// <summary>
        /// Maps each supported value type to the subdirectory name, which is used both in file
        /// paths and in the index.
        /// </summary>
        private IDictionary<Type, string> m_typeNames = new Dictionary<Type, string>
        {
            {typeof(string), "string"},
            {typeof(int), "int"},
            {typeof(uint), "uint"},
            {typeof(long), "long"},
            {typeof(float), "float"},
            {typeof(byte[]), "bytearray"},
            {typeof(DateTime), "datetime"},
        };

        /// <summary>
        /// The value arrives already converted to text; T only picks the directory and the type
        /// name recorded in the index. The directory is created before writing so that WriteAllText
        /// has somewhere to put the file, and the index is updated only after the write.
        /// </summary>
        public void SetValue<T>(string _key, string _val)
        {
            CheckCreateDirectoryByType<T>();
            var path = GetKeyPathByType<T>(_key);
            StlFile.WriteAllText(path, _val);

            m_index.Add(_key, GetObjectTypeName<T>());
        }

        private string GetKeyPathByType<T>(string _key)
        {
            return GetKeyPathByType(_key, GetObjectTypeName<T>());
        }

        private string GetKeyPathByType(string _key, string _type)
        {
            return PathUtils.Combine(GetPath(_type), _key);
        }

        private string GetPathByType<T>()
        {
            return GetPath(GetObjectTypeName<T>());
        }

        private string GetPath(string _subpath)
        {
            return PathUtils.Combine(m_basePathProvider.Path, _subpath);
        }

        private void CheckCreateBaseDirectory()
        {
            CheckCreateDirectory(m_basePathProvider.Path);
        }

        private void CheckCreateDirectoryByType<T>()
        {
            CheckCreateDirectory(GetPathByType<T>());
        }

        private void CheckCreateDirectory(string _path)
        {
            if (!StlDirectory.Exists(_path))
            {
                StlDirectory.CreateDirectory(_path);
            }
        }

        private string GetObjectTypeName(object _obj)
        {
            var res = null as string;
            if (_obj is string)
            {
                res = GetObjectTypeName<string>();
            }
            else if (_obj is int)
            {
                res = GetObjectTypeName<int>();
            }
            else if (_obj is uint)
            {
                res = GetObjectTypeName<uint>();
            }
            else if (_obj is long)
            {
                res = GetObjectTypeName<long>();
            }
            else if (_obj is float)
            {
                res = GetObjectTypeName<float>();
            }
            else if (_obj is byte[])
            {
                res = GetObjectTypeName<byte[]>();
            }
            else if (_obj is DateTime)
            {
                res = GetObjectTypeName<DateTime>();
            }
            return res;
        }
        
        private string GetObjectTypeName<T>()
        {
            var res = null as string;
            // Types missing from m_typeNames give null.
            if (!m_typeNames.TryGetValue(typeof(T), out res))
            {
                return null;
            }
            return res;
        }
        #endregion
    }
}
