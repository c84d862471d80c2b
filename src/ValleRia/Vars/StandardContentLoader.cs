/*
 * Feeds var sources to a parser that fills an IMutableVars container. AbstractContentLoader first
 * converts each raw source into the form the parser's SourceType asks for. StandardContentLoader
 * then picks the ParseIntoVars overload based on which parser interface the parser implements.
 * Sources are loaded one at a time in the order given, into Vars.Container unless a container is
 * passed in.
 */
using System;
using System.IO;
using ValleRia.Logging;

namespace ValleRia.Vars
{
    public abstract class AbstractContentLoader
    {
        protected AbstractContentLoader()
        {
        }

        protected object PrepareForParser(IParser _parser, object _source)
        {
            switch(_parser.SourceType)
            {
                case ParsingSourceType.ContentString:
                    // A string naming an existing file is read whole; any other string is used as
                    // the content itself, and a source that is not a string becomes null.
                    var tryPath = _source as string;
                    if (File.Exists(tryPath))
                        return GetFileContent(tryPath);
                    else
                        return _source as string;
                case ParsingSourceType.ContentStream: 
                        // A stream passes through unchanged; a string is opened as a read-only
                        // file, and this class does not dispose that stream.
                        if (_source is Stream) 
                            return _source as Stream;
                        else
                            return GetFileStream(_source as string);
                // The hard cast throws InvalidCastException when the source is not a string.
                case ParsingSourceType.FilePath: return (string)_source;
                case ParsingSourceType.Custom:
                    return _source;
                default:
                    throw new ArgumentOutOfRangeException();
            }

        
        }

        protected string GetFileContent(string _path)
        {
            return File.ReadAllText(_path);
        }

        protected Stream GetFileStream(string _path)
        {
            return new FileStream(_path, FileMode.Open, FileAccess.Read);
        }


    }

    public class StandardContentLoader : AbstractContentLoader
    {
     
        private IParser m_parser;


        public StandardContentLoader(IParser _parser)
        {
			m_parser = _parser;
        }


        /// <summary>
        /// Replaces the parser used by every later load.
        /// </summary>
        public void SetParserFactory(IParser _parser)
        {
            m_parser = _parser;
        }

        /**
      * Load sources into game vars.
      */
        public virtual void Load(params object[] _sources)
        {
            Load(Vars.Container, _sources);
        }
        public virtual void Load(IMutableVars _vars, params object[] _sources)
        {
            foreach(var src in _sources)
            {
                LoadSource(_vars, src);
            }
        }


        /**
         * Load source and add loaded vars to given container.
         */

        public virtual void LoadSource(IMutableVars _vars, object _source)
        {
            var preparedSource = PrepareForParser(m_parser, _source);
            // The interfaces are checked in this order, so a parser implementing several uses the
            // first match. The source was prepared by SourceType and not by this choice, so a
            // mismatch reaches the parser as null from the as-cast. A parser implementing none of
            // these loads nothing.
            if(m_parser is IStringParser)
            {
                ParseFromString(m_parser as IStringParser, preparedSource as string, _vars);
            }else if(m_parser is IStreamParser)
            {
                ParseFromStream(m_parser as IStreamParser, preparedSource as Stream, _vars);
            }else if(m_parser is IFileParser)
            {
                ParseFromFile(m_parser as IFileParser, preparedSource as string, _vars);
            }else if(m_parser is ICustomParser)
            {
                ParseCustom(m_parser as ICustomParser, preparedSource, _vars);
            }
        }


        protected void ParseFromString(IStringParser _parser, string _content, IMutableVars _vars)
        {
            _parser.ParseIntoVars(_content, _vars);
        }

        protected void ParseFromStream(IStreamParser _parser, Stream _stream, IMutableVars _vars)
        {
            _parser.ParseIntoVars(_stream, _vars);
        }

        protected void ParseFromFile(IFileParser _parser, string _filepath, IMutableVars _vars)
        {
            _parser.ParseIntoVars(_filepath, _vars);
        }

        /// <summary>
        /// Always throws unless a subclass overrides it.
        /// </summary>
        protected virtual void ParseCustom(ICustomParser _parser, object _source, IMutableVars _vars)
        {
            throw new NotImplementedException("Custom parsing is not implemented. You should create a subclass of StandardContentLoader or AbstractContentLoader and override ParseCustom().");
        }

    }


}
