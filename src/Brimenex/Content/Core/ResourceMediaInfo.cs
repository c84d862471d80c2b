/*
 * Describes one downloadable file for a resource, with its URL, size, checksum and category, all
 * set once by the constructor and exposed read-only.
 */
namespace Brimenex.Content.Core
{
    public class ResourceMediaInfo
    {
        private string m_resourceID;
        private string m_fileURL;
        private long m_filesize;
        private string m_checksum;
        private string m_fileCategory;

        /// <summary>
        /// Nothing is validated here; each value is kept exactly as passed.
        /// </summary>
        public ResourceMediaInfo(string _resourceID, string _fileURL, long _filesize, string _checksum, string _fileCategory)
        {
            m_resourceID = _resourceID;
            m_fileURL = _fileURL;
            m_filesize = _filesize;
            m_checksum = _checksum;
            m_fileCategory = _fileCategory;
        }

        public string ResourceID
        {
            get { return m_resourceID; }
        }

        public string FileURL
        {
            get { return m_fileURL; }
        }

        public long Filesize
        {
            get { return m_filesize; }
        }

        public string Checksum
        {
            get { return m_checksum; }
        }

        public string FileCategory
        {
            get { return m_fileCategory; }
        }
    }
}
