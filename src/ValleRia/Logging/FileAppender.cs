using System.Collections.Generic;
using System.Text;
using ValleRia.StlAbstraction;
using ValleRia.Tick;

namespace ValleRia.Logging
{
    /// <summary>
    /// Writes log files on the disc.
    /// </summary>
    public class FileAppender : IAppender, ITickListener
    {
        /// <summary>
        /// Locker for entries variable.
        /// </summary>
        private object m_lock;

        /// <summary>
        /// Specifies the filepath of the log file.
        /// </summary>
        private string m_filepath;

        /// <summary>
        /// Stores the log entries buffered.
        /// </summary>
        private IList<string> m_entries;

        /// <summary>
        /// <para>Constructor.</para>
        /// </summary>
        /// <param name="_path">
        /// <para>The filepath to write to.</para>
        /// </param>
        /// <param name="_tickAgent">
        /// <para>The tick agent.</para>
        /// </param>
        /// <param name="_resetFile">
        /// <para>Indicates that the file is supposed to be cleared when booting.</para>
        /// </param>
        public FileAppender(string _path, ITickAgent _tickAgent, bool _resetFile)
        {
            m_filepath = _path;
            m_entries = new List<string>();
            m_lock = new object();

            // The directory is created up front, because opening the file on each tick requires it
            // to exist.
            string directory = System.IO.Path.GetDirectoryName(m_filepath);
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            // Deleting first and then creating below leaves an empty file whenever a reset is
            // requested.
            if (_resetFile && File.Exists(m_filepath))
            {
                File.Delete(m_filepath);
            }

            if (!File.Exists(m_filepath))
            {
                // File.Create returns an open stream that is not disposed here.
                File.Create(m_filepath);
            }

            // Buffered entries reach the disk only on ticks, so nothing is written until the agent
            // runs.
            _tickAgent.AddListener(this);
        }

        /// <summary>
        /// Stores a <code>string</code> which is supposed to be printed out.
        /// </summary>
        /// <param name="_message">The given <code>string</code>.</param>
        /// <param name="_level">The severity level of the given message.</param>
        public void Append(string _message, LogLevel _level)
        {
            // Append may be called from any thread; the lock guards the buffer against the tick
            // draining it.
            lock (m_lock)
            {
                m_entries.Add(_message);
            }
        }

        /// <summary>
        /// <para>Screens for log entries storages and writes them into the files.</para>
        /// </summary>
        /// <param name="_dt">
        ///     <para>The time that has elapsedsince last call.</para>
        /// </param>
        public void Tick(float _dt)
        {
            lock (m_lock)
            {
                // The file is opened even when the buffer is empty, once on every tick, all inside
                // the lock.
                using (System.IO.Stream stream = File.Open(m_filepath, FileMode.Append))
                {
                    foreach (string line in m_entries)
                    {
                        // Each entry gets the platform line ending and UTF-8 encoding.
                        byte[] bytes = Encoding.UTF8.GetBytes(line + System.Environment.NewLine);
                        stream.Write(bytes, 0, bytes.Length);
                    }
                }

                // Cleared only after all writes succeed; if a write throws, the entries stay
                // buffered and are written again on the next tick.
                m_entries.Clear();
            }
        }
    }
}
