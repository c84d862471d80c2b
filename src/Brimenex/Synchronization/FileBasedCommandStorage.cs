using System;
using System.IO;

using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using ValleRia.IO;
using ValleRia.Serialization;

using File = ValleRia.StlAbstraction.File;
using Directory = ValleRia.StlAbstraction.Directory;

namespace Brimenex.Synchronization
{
    /// <summary>
    /// Each queued command is its own file, and queue order comes from the numeric file names, so
    /// order survives restarts.
    /// </summary>
    public class FileBasedCommandStorage : ICommandStorage
    {
        //
        // MEMBERS
        //
        private static int s_filenameInt = 0;
        
        private IPathProvider m_pathProvider;
        private ISerializer m_serializer;
        private Brimenex.Commands.Parsing.ICommandParser m_parser;
        
        private Queue<string> m_commands;
        private Commands.BasicCommand m_lastHead;
        
        public FileBasedCommandStorage(IPathProvider _pathProvider, ISerializer _serializer, Brimenex.Commands.Parsing.ICommandParser _parser)
        {
            m_pathProvider = _pathProvider;
            m_serializer = _serializer;
            m_parser = _parser;
            LoadCommands();
        }


        //
        // PROPERTIES
        //
        public int Count { get { return m_commands.Count; } }


        //
        // METHODS
        //
        /// <summary>
        /// Enqueues the specified command by serializing it into a file named after the current time ticks plus a running counter.
        /// </summary>
        public void Enqueue(Commands.BasicCommand _cmd)
        {
            // The first command into an empty queue becomes the cached head, so the following Peek
            // skips a disk read.
            if(Count == 0){ m_lastHead = _cmd; }
            
            // The name is ticks plus a counter, and the counter separates names within the same
            // tick. The order is only as reliable as the local clock.
            string filename = (DateTime.Now.Ticks + s_filenameInt).ToString();
            System.Threading.Interlocked.Increment(ref s_filenameInt);

            string cmdSerialization = m_serializer.Serialize(_cmd);
            CheckCreateDirectories();
            // The file is written before the name is enqueued, so the queue never lists a file
            // that does not exist.
            File.WriteAllText(Path.Combine(m_pathProvider.Path, filename), cmdSerialization);
            
            m_commands.Enqueue(filename);
        }

        public Commands.BasicCommand Peek()
        {
            // The head is parsed from disk once and cached until Dequeue. An empty queue makes
            // Queue.Peek throw.
            if(m_lastHead == null)
            {
                CheckCreateDirectories();
                string serial = File.ReadAllText(Path.Combine(m_pathProvider.Path, m_commands.Peek()));
                m_lastHead = m_parser.ParseCommand(serial);
            }

            return m_lastHead;
        }

        public Commands.BasicCommand Dequeue()
        {
            Commands.BasicCommand head = Peek();
            // The cache is cleared so the next Peek reads the new head.
            m_lastHead = null;
            CheckCreateDirectories();
            File.Delete(Path.Combine(m_pathProvider.Path, m_commands.Dequeue()));
            return head;
        }
        
        public void Reload()
        {
            m_lastHead = null;
            LoadCommands();
        }


        //
        // PRIVATE METHODS
        //
        private void LoadCommands()
        {
            CheckCreateDirectories();
            // Names that fail FilterFileNames are ignored. Sorting uses long.Parse, so any kept
            // name that is not purely numeric throws here.
            m_commands = new Queue<string>(
                (from c in Directory.GetFiles(m_pathProvider.Path)
                 select Path.GetFileName(c)).FilterFileNames()
                .OrderBy(x => long.Parse(x)));
        }
        
        private void CheckCreateDirectories()
        {
            string pendingCmdsDirectory = m_pathProvider.Path;
            if (!Directory.Exists(pendingCmdsDirectory))
                Directory.CreateDirectory(pendingCmdsDirectory);
        }
    }
    
    /// <summary>
    /// Provides convenient safeguards for some situations in which a client of a FileBaseStorage may
    /// try to delete, rename or otherwise modify files with invalid names.
    /// </summary>
    public static class FileBasedStorageUtils
    {
        //
        // METHODS
        //
        /// <summary>
        /// Filters the file names. Acts as an extension method for IEnumerable&lt;string&gt;.
        /// </summary>
        /// <returns>List containing only file names that comply with the current stores standards.</returns>
        public static IEnumerable<string> FilterFileNames(this IEnumerable<string> _filenames)
        {
            // Only the first character is tested, against lowercase letters or digits, so for
            // example a leading "." excludes a file. An empty name would throw in Substring.
            return _filenames.Where(x => Regex.Matches(x.Substring(0, 1), "[a-z0-9]").Count > 0);
        }
    }
}
