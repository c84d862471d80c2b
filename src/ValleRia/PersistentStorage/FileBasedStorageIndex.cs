/*
 * Keeps an index of storage keys on disk as one file per key under a base directory, each file's
 * text holding the type recorded for that key. The base path is read from the path provider on
 * each use. Add, Remove, Clear and the key listing create the directory if it is missing. Listing
 * keys returns the regular file names found in that directory.
 */
using System.Linq;

namespace ValleRia.PersistentStorage
{
    public class FileBasedStorageIndex : IStorageIndex
    {
        private ValleRia.IO.IPathProvider m_basePathProvider;
        public FileBasedStorageIndex(string _basePath)
            : this(new ValleRia.IO.FixedPathProvider(_basePath)) { }
        public FileBasedStorageIndex(ValleRia.IO.IPathProvider _pathProvider)
        {
            m_basePathProvider = _pathProvider;
        }

        public void Add(string _key, string _type)
        {
            CheckCreateBaseDirectory();

            // Overwrites any type already recorded for the key.
            ValleRia.StlAbstraction.File.WriteAllText(GetKeyPath(_key), _type);
        }
        public bool Remove(string _key)
        {
            CheckCreateBaseDirectory();

            var path = GetKeyPath(_key);
            // Returns whether a file was actually deleted, so removing an absent key gives false.
            if (ValleRia.StlAbstraction.File.Exists(path))
            {
                ValleRia.StlAbstraction.File.Delete(path);
                return true;
            }

            return false;
        }

        public void Clear()
        {
            if (ValleRia.StlAbstraction.Directory.Exists(m_basePathProvider.Path))
            {
                // Deletes the whole directory recursively, then recreates it empty.
                ValleRia.StlAbstraction.Directory.Delete(m_basePathProvider.Path, true);
            }

            CheckCreateBaseDirectory();
        }

        public bool Exists(string _key)
        {
            return ValleRia.StlAbstraction.File.Exists(GetKeyPath(_key));
        }
        public System.Collections.Generic.IEnumerable<string> AllKeys
        {
            get
            {
                CheckCreateBaseDirectory();
                // ToList copies the names into a list at the time of the call.
                return ValleRia.IO.PathUtils.GetRegularFileNamesInDirectory(m_basePathProvider.Path).ToList();
            }
        }

        public string GetType(string _key)
        {
            try
            {
                return ValleRia.StlAbstraction.File.ReadAllText(GetKeyPath(_key));
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        private string GetKeyPath(string _key)
        {
            // The key is used directly as a file name, so it must be valid as a path segment.
            return ValleRia.IO.PathUtils.Combine(m_basePathProvider.Path, _key);
        }
        
        private void CheckCreateBaseDirectory()
        {
            if (!ValleRia.StlAbstraction.Directory.Exists(m_basePathProvider.Path))
            {
                ValleRia.StlAbstraction.Directory.CreateDirectory(m_basePathProvider.Path);
            }
        }
    }
}
