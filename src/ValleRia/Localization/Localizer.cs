using System;
using System.Collections.Generic;
using System.Linq;
using ValleRia.Localization;

namespace ValleRia.Localization
{
    /// <summary>
    /// Default in-memory language dictionary and sentence manager.
    /// </summary>
    public class LangDictionary : ILangDictionary, ILemmaCollection, ILangCollection, ILangStateProvider, IWordTranslator
    {
        private LangCollection m_langs;
        private LemmaCollection m_entries;
        private string m_currentLang;
        private string m_defaultLang;

        private Func<string, string, string> m_fallbackFunc;

        private IPluralRule m_pluralRule;

        private IMissingEntryHandler m_missingEntryHandler;


        /// <summary>
        /// Creates a dictionary with the given plural rule and an optional friendly name.
        /// </summary>
        /// <param name="_pluralRule">The plural rule used for quantity lookups.</param>
        /// <param name="_name">A friendly name for this dictionary.</param>
        public LangDictionary(IPluralRule _pluralRule, string _name = null)
        {
            m_langs = new LangCollection();
            m_entries = new LemmaCollection();
            m_currentLang = null;
            m_defaultLang = null;
            // The empty-string fallback is the default until SetFallbackFunc replaces it; setting
            // null makes GetFallback throw when no explicit fallback is given.
            m_fallbackFunc = FallbackFunctions.EmptyString;

            m_pluralRule = _pluralRule;

            // No missing-entry handler records anything until one is set.
            m_missingEntryHandler = new NoopMissingEntryHandler();

            // A random suffix in 0 to 9999 makes unnamed dictionaries easy to tell apart in logs;
            // two dictionaries can still receive the same name.
            if (_name == null)
            {
                //make a name out of some random number
                _name = "Dictionary_" + new Random().Next(0, 10000).ToString();
            }

            Name = _name;
        }

        /// <summary>
        /// Creates a dictionary without plural rule and with an optional friendly name.
        /// </summary>
        /// <param name="_name">A friendly name for this dictionary.</param>
        public LangDictionary(string _name = null) : this(new NoPluralRule(), _name)
        {
        }

        #region IDictionary events
        /// <summary>
        /// Triggered when language is changed.
        /// Parameters are: the ILangDictionary of this dictionary, the new language and the old language.
        /// </summary>
        public event Action<ILangDictionary, string, string> OnLanguageChanged;
        #endregion

        /// <summary>
        /// Gets the name of this dictionary.
        /// The name is friendly and is meant to make it easier to find an individual dictionary
        /// in debug logs or debug screens. This is to be used exclusively for debugging and
        /// should not be displayed to end-users.
        /// </summary>
        public string Name { get; set; }
        #region IDictionary methods

        #region Fallback functioning

        /// <summary>
        /// Sets the global fallback function.
        /// The default is FallbackFunctions.EmptyString which returns an empty string when the word is not found.
        /// </summary>
        /// <param name="_func">Fallback function taking the word and the language as parameters, returning a string. Rules are up to you here.</param>
        public void SetFallbackFunc(Func<string, string, string> _func)
        {
            m_fallbackFunc = _func;
        }

        /// <summary>
        /// Gets the global fallback function.
        /// </summary>
        /// <returns>The global fallback function.</returns>
        public Func<string, string, string> GetFallbackFunc()
        {
            return m_fallbackFunc;
        }
        #endregion

        #region Plural rule management
        public void SetPluralRule(IPluralRule _rule)
        {
            m_pluralRule = _rule;
        }
        #endregion

        #region Missing entry handling
        public void SetMissingEntryHandler(IMissingEntryHandler _handler)
        {
            m_missingEntryHandler = _handler;
        }

        public IList<MissingEntry> GetMissingEntries()
        {
            return m_missingEntryHandler.AllMissingEntries;
        }
        #endregion

        #region Language management

        /// <summary>
        /// Adds the given laguage.
        /// </summary>
        /// <param name="_lang">Language name or id.</param>
        public void AddLanguage(string _lang)
        {
            m_langs.AddLanguage(_lang);
            // Only the very first language added becomes current and default, and only if neither
            // was already set; later languages never change them.
            if (Languages.Count == 1)
            {
                //this is the first language added,
                //set it as the current language

                if (m_currentLang == null)
                {
                    m_currentLang = _lang;
                }

                if (m_defaultLang == null)
                {
                    m_defaultLang = _lang;
                }
            }
        }

        /// <summary>
        /// Removes the given laguage.
        /// Note: the language may still exist in entries, if words have been previously added
        /// using this language. You may want to call RemoveLanguageFromAllLemmas() using this
        /// language to remove it from all dictionary words.
        /// </summary>
        /// <param name="_lang">Language name or id.</param>
        /// <returns>True if the language was removed, false otherwise.</returns>
        public bool RemoveLanguage(string _lang)
        {
            // Current and default language are not reset here, so they may name a language that no
            // longer exists, and lookups in it then go through the fallback path.
            return m_langs.RemoveLanguage(_lang);
        }

        /// <summary>
        /// Checks if the dictionary has the language with the given name.
        /// </summary>
        public bool HasLanguage(string _lang)
        {
            return m_langs.HasLanguage(_lang);
        }

        /// <summary>
        /// Gets all the languages registered in the dictionary.
        /// </summary>
        public IList<string> Languages
        {
            get
            {
                return m_langs.Languages;
            }
        }

        #endregion

        #region Lemma (word) management

        /// <summary>
        /// Adds a new lemma to the dictionary.
        /// If a lemma already exists with the same word, it will be replaced.
        /// </summary>
        /// <param name="_lemma">The lemma to add to the dictionary.</param>
        public void AddLemma(Lemma _lemma)
        {
            m_entries.AddLemma(_lemma);
        }

        /// <summary>
        /// Looks for a lemma with the given word and if found adds the language to it,
        /// otherwise creates a new entry with the given language.
        /// </summary>
        /// <param name="_word">The word to add/modify.</param>
        /// <param name="_lstr">The ILocalizedString to add/modify.</param>
        public void AddLemma(string _word, ILocalizedString _lstr)
        {
            m_entries.AddLemma(_word, _lstr);
        }

        /// <summary>
        /// Removes the lemma with the given word.
        /// </summary>
        /// <param name="_word">The lemma's word.</param>
        /// <returns>True if found and removed, false otherwise.</returns>
        public bool RemoveLemma(string _word)
        {
            return m_entries.RemoveLemma(_word);
        }

        /// <summary>
        /// Removes all lemmas in the collection.
        /// </summary>
        public void RemoveAllLemmas()
        {
            m_entries.RemoveAllLemmas();
        }

        /// <summary>
        /// Removes a language from all words.
        /// Useful in the case you've removed a language from the list of languages and
        /// want to reclaim memory by removing the language from all words as well.
        /// </summary>
        /// <param name="_lang">Language name or id.</param>
        public void RemoveLanguageFromAllLemmas(string _lang)
        {
            m_entries.RemoveLanguageFromAllLemmas(_lang);
        }

        /// <summary>
        /// Checks if there is a lemma with the given word.
        /// </summary>
        /// <param name="_word">The word to search for.</param>
        /// <returns>True if found, false otherwise.</returns>
        public bool WordExists(string _word)
        {
            return m_entries.WordExists(_word);
        }

        /// <summary>
        /// Checks if there is a lemma with the given word and registered with the given language.
        /// </summary>
        /// <param name="_word">The word to search for.</param>
        /// <param name="_lang">The language id or name.</param>
        /// <returns>True if found, false otherwise.</returns>
        public bool WordExists(string _word, string _lang)
        {
            return m_entries.WordExists(_word, _lang);
        }

        /// <summary>
        /// Gets the lemma with the given word.
        /// </summary>
        /// <param name="_word">The lemma's word.</param>
        /// <returns>The lemma if found, or null otherwise.</returns>
        public Lemma GetLemma(string _word)
        {
            return m_entries.GetLemma(_word);
        }

        /// <summary>
        /// Gets all words in this collection.
        /// </summary>
        public IList<string> AllWords
        {
            get
            {
                return m_entries.AllWords;
            }
        }

        /// <summary>
        /// Gets the total number of words in this collection.
        /// </summary>
        public int TotalWords
        {
            get
            {
                return m_entries.TotalWords;
            }
        }

        /// <summary>
        /// Checks if there is a lemma with the given word and registered with the current language.
        /// </summary>
        /// <param name="_word">The word to search for.</param>
        /// <returns>True if found, false otherwise.</returns>
        public bool WordExistsInCurrentLang(string _word)
        {
            return WordExists(_word, CurrentLang);
        }

        #endregion

        #region Current and default language management

        /// <summary>
        /// Gets/sets the current language name or id.
        /// </summary>
        public string CurrentLang
        {
            get
            {
                return m_currentLang;
            }
            set
            {
                string oldVal = m_currentLang;

                m_currentLang = value;

                // The event fires only when the value actually differs; assigning the same
                // language is silent. The new value is not checked against registered languages.
                if (m_currentLang != oldVal)
                {
                    //changed, trigger event
                    if (OnLanguageChanged != null)
                    {
                        OnLanguageChanged.Invoke(this, m_currentLang, oldVal);
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets the default language name or id.
        /// </summary>
        public string DefaultLang
        {
            get
            {
                return m_defaultLang;
            }
            set
            {
                // Unknown languages are ignored silently, so the default language only ever holds
                // a registered language or null.
                if (m_langs.HasLanguage(value))
                {
                    m_defaultLang = value;
                }
            }
        }

        #endregion

        #region Text translation methods

        /// <summary>
        /// Gets a translation of the given word/lemma, using the current language.
        /// </summary>
        /// <param name="_word">The word/lemma to translate.</param>
        /// <param name="_fallback">(Optional) The word to fall back to in case there is no translation.</param>
        /// <returns>A translation in the current language, or the given fallback (if set), or the fallback function result otherwise.</returns>
        public string GetText(string _word, string _fallback = null)
        {
            return GetTextInLang(_word, CurrentLang, _fallback);
        }

        /// <summary>
        /// Gets a translation of the given word/lemma, using the default language.
        /// </summary>
        /// <param name="_word">The word/lemma to translate.</param>
        /// <param name="_fallback">(Optional) The word to fall back to in case there is no translation.</param>
        /// <returns>A translation in default language, or the given fallback (if set), or the fallback function result otherwise.</returns>
        public string GetTextInDefaultLang(string _word, string _fallback = null)
        {
            return GetTextInLang(_word, DefaultLang, _fallback);
        }

        /// <summary>
        /// Gets a translation of the given word/lemma, using the given language.
        /// </summary>
        /// <param name="_word">The word/lemma to translate.</param>
        /// <param name="_lang">The language in which the translation is needed.</param>
        /// <param name="_fallback">(Optional) The word to fall back to in case there is no translation.</param>
        /// <returns>A translation in the current language, or the given fallback (if set), or the fallback function result otherwise.</returns>
        public string GetTextInLang(string _word, string _lang, string _fallback = null)
        {
            // An unregistered language (including null current language before any AddLanguage)
            // goes straight to the fallback and is recorded as missing.
            if (!m_langs.HasLanguage(_lang))
            {
                //the requested language doesn't exists
                //call the fallback function with the provided word and language
                //to get the text in that language, but to signal to end user that something is wrong
                return GetFallback(_word, _lang, _fallback);
            }

            Lemma l = m_entries.GetLemma(_word);

            return TranslateExistingLemma(l, _word, _lang, _fallback);
        }

        /// <summary>
        /// Gets a translation of the given word/lemma, using the current language, for the given quantity.
        /// </summary>
        /// <param name="_word">The word/lemma to translate.</param>
        /// <param name="_quantity">A quantity used for picking the correct translation if dynamic words are needed (such as plural forms).</param>
        /// <param name="_pluralRule">The type of plural rule to use, in Unicode CLDR format. Refer to each implementing class of IPluralRule for more details.</param>
        /// <param name="_fallback">(Optional) The word to fall back to in case there is no translation.</param>
        /// <returns>A translation in the current language, or the given fallback (if set), or the fallback function result otherwise.</returns>
        public string GetTextWithQuantity(string _word, float _quantity, string _pluralRule = PluralConsts.PLURAL_TYPE_CARDINAL, string _fallback = null)
        {
            return GetTextWithQuantityInLang(_word, _quantity, CurrentLang, _pluralRule, _fallback);
        }

        /// <summary>
        /// Gets a translation of the given word/lemma, using the given language, for the given quantity.
        /// </summary>
        /// <param name="_word">The word/lemma to translate.</param>
        /// <param name="_quantity">A quantity used for picking the correct translation if dynamic words are needed (such as plural forms).</param>
        /// <param name="_lang">The language in which the translation is needed.</param>
        /// <param name="_pluralRule">The type of plural rule to use, in Unicode CLDR format. Refer to each implementing class of IPluralRule for more details.</param>
        /// <param name="_fallback">(Optional) The word to fall back to in case there is no translation.</param>
        /// <returns>A translation in the current language, or the given fallback (if set), or the fallback function result otherwise.</returns>
        public string GetTextWithQuantityInLang(string _word, float _quantity, string _lang, string _pluralRule = PluralConsts.PLURAL_TYPE_CARDINAL, string _fallback = null)
        {
            // The plural rule maps the word to a quantity-specific key; with NoPluralRule the key
            // depends entirely on that rule's own mapping.
            string id = GetLemmaIDWithQuantity(_word, _lang, _quantity, _pluralRule);
            // A missing plural key returns the caller's fallback as is, possibly null; the
            // fallback function and the missing-entry handler are not used on this path.
            if (!WordExists(id))
            {
                return _fallback;
            }

            // The quantity is the only format argument, so translations can place it as {0}.
            return GetFormattedText(id, _lang, _quantity);
        }

        /// <summary>
        /// Gets a translation of the given word/lemma, with the given domain, using the current language.
        /// </summary>
        /// <param name="_word">The word to translate.</param>
        /// <param name="_domain">The domain of the word.</param>
        /// <param name="_fallback">(Optional) The word to fall back to in case there is no translation.</param>
        /// <returns>The translated word, or the fallback (if provided).</returns>
        public string GetTextForDomain(string _word, string _domain, string _fallback = null)
        {
            return GetTextForDomainInLang(_word, CurrentLang, _domain, _fallback);
        }

        /// <summary>
        /// Gets a translation of the given word/lemma, with the given domain, using the given language.
        /// </summary>
        /// <param name="_word">The word to translate.</param>
        /// <param name="_lang">The language in which the translation is needed.</param>
        /// <param name="_domain">The domain of the word.</param>
        /// <param name="_fallback">(Optional) The word to fall back to in case there is no translation.</param>
        /// <returns>The translated word, or the fallback (if provided).</returns>
        public string GetTextForDomainInLang(string _word, string _lang, string _domain, string _fallback = null)
        {
            // The domain is folded into the key, so domain words are stored under the combined key
            // set by LocalizerConfig.DomainConfig.
            _word = LocalizerUtils.GetEntryKeyForDomain(_word, _domain);
            return GetTextInLang(_word, _lang, _fallback);
        }

        /// <summary>
        /// Gets a formatted text with the given objects.
        /// </summary>
        /// <param name="_word">The word/lemma to translate.</param>
        /// <param name="_lang">The language in which the given word is looked up.</param>
        /// <param name="_objects">The objects to replace the placeholders with.</param>
        /// <returns>A string with the words placed in.</returns>
        public string GetFormattedText(string _word, string _lang, params object[] _objects)
        {
            // string.Format throws on a null format or on placeholders beyond the given objects; a
            // missing word formats the fallback function's result.
            return string.Format(GetTextInLang(_word, _lang), _objects);
        }

        /// <summary>
        /// Gets a formatted text with the given objects, placed in keyword (or "named") placeholders.
        /// </summary>
        /// <param name="_word">The word/lemma to translate.</param>
        /// <param name="_lang">The language in which the given word is looked up.</param>
        /// <param name="_objects">The objects to replace the placeholders with, ordered by key-value-key-value</param>
        /// <returns>A string with the words placed in.</returns>
        public string GetFormattedTextNamed(string _word, string _lang, params object[] _objects)
        {
            return LocalizerUtils.GetFormattedTextNamed(GetTextInLang(_word, _lang), _objects);
        }

        #endregion

        #region Direct text extraction methods

        /// <summary>
        /// Gets the translation from the given lemma, in the current language, or the given fallback in case it doesn't exists.
        /// </summary>
        /// <param name="_lemma">The Lemma to translate.</param>
        /// <param name="_fallback">(Optional) The word to fall back to if this lemma doesn't have a translation for the current language.</param>
        /// <returns>The translated string in the current language, or the fallback.</returns>
        public string GetText(Lemma _lemma, string _fallback = null)
        {
            // Reads the lemma directly, so the missing-entry handler is not told and the fallback
            // function is not used; a null lemma throws.
            return _lemma.GetTranslation(CurrentLang, _fallback);
        }
        #endregion

        #region Quantity determination methods
        public string GetLemmaIDWithQuantity(string _word, string _lang, float _quantity, string _pluralType = PluralConsts.PLURAL_TYPE_CARDINAL)
        {
            return m_pluralRule.GetWordKey(_word, _lang, _quantity, _pluralType);
        }
        #endregion

        #endregion

        #region Protected methods
        /// <summary>
        /// Tries to find a translation for the given LemmaEntry in the given (or the default) language.
        /// In case there is no entry found, the fallback function is called.
        /// </summary>
        /// <param name="_lemma">The lemma to work on.</param>
        /// <param name="_word">(Optional) The word to find a translation for.</param>
        /// <param name="_lang">(Optional) The language to find the translation in.</param>
        /// <param name="_fallback">(Optional) The word to fall back to in case there is no translation.</param>
        /// <returns>A translation or a fallback word.</returns>
        protected string TranslateExistingLemma(Lemma _lemma, string _word, string _lang, string _fallback = null)
        {
            //the requested language exists, let's find the lemma
            if (_lemma == null)
            {
                //the requested lemma doesn't exist, react accordingly
                return GetFallback(_word, _lang, _fallback);
            }

            //get the translation in the given language
            //this may return null if the given language is not found in the lemma
            string localisedWord = _lemma.GetTranslation(_lang);
            if (localisedWord == null)
            {
                //the requested language was not found, react accordingly
                return GetFallback(_lemma.Word, _lang, _fallback);
            }

            return localisedWord;
        }
        #endregion

        #region Private methods
        private string GetFallback(string _word, string _lang, string _fallback)
        {
            string val = null;
            // An explicit fallback, even an empty string, takes priority; only null falls through
            // to the fallback function.
            if (_fallback != null)
            {
                val = _fallback;
            }
            else
            {
                val = m_fallbackFunc.Invoke(_word, _lang);
            }

            //inform that this entry is unknown and missing
            m_missingEntryHandler.HandleMissingEntry(Name, _word, _lang);

            return val;
        }
        #endregion

        #region Overriden methods
        public override string ToString()
        {
            // Languages must be non-null here, otherwise ToString throws.
            return string.Format("[LangDictionary: Name={0}, Languages={1}, TotalWords={2}, CurrentLang={3}, DefaultLang={4}]", Name, string.Join(",", Languages.ToArray()), TotalWords, CurrentLang, DefaultLang);
        }
        #endregion
    }
}


namespace ValleRia.Localization
{
    /// <summary>
    /// Base class for implementing content loaders.
    /// Can basically extract sources from already loaded content,
    /// or load sources from files on disk.
    /// </summary>
    public abstract class AbstractContentLoader
    {
        #region Constructors
        protected AbstractContentLoader()
        {
        }
        #endregion
        
        protected object PrepareForParser(IParser _parser, object _source)
        {
            switch (_parser.SourceType)
            {
                case ParsingSourceType.ContentString:
                    string s = _source as string;

                    // A string that names an existing file is read as content; otherwise the
                    // string itself is treated as content, so a mistyped path is parsed as text.
                    if (System.IO.File.Exists(s))
                    {
                        return GetFileContent(s);
                    }
                    else
                    {
                        return _source as string;
                    }

                case ParsingSourceType.ContentStream:
                    if (_source is System.IO.Stream)
                    {
                        return _source as System.IO.Stream;
                    }
                    else
                    {
                        // A non-stream source is opened as a file; the stream is not closed here,
                        // so closing it falls to whoever parses it.
                        return GetFileStream(_source as string);
                    }

                case ParsingSourceType.FilePath:
                    // Throws InvalidCastException if the source is not a string.
                    return (string)_source;

                case ParsingSourceType.Custom:
                    return _source;

                default:
                    // Thrown for any source type this loader does not know.
                    throw new ArgumentOutOfRangeException();
            }
        }

        #region Content getters
        /// <summary>
        /// Reads the whole content of a file on disk.
        /// </summary>
        /// <param name="_path">The path of the content on disk.</param>
        /// <returns>The content of the file.</returns>
        protected string GetFileContent(string _path)
        {
            return System.IO.File.ReadAllText(_path);
        }

        protected System.IO.Stream GetFileStream(string _path)
        {
            return new System.IO.FileStream
                (
                    _path,
                    System.IO.FileMode.Open,
                    System.IO.FileAccess.Read
                );
        }
        #endregion
    }
}


namespace ValleRia.Localization
{
    /// <summary>
    /// Default content loader.
    /// </summary>
    public class StandardContentLoader : AbstractContentLoader
    {
        private IParserFactory m_parserFactory;

        #region Constructors
        public StandardContentLoader(IParserFactory _factory)
        {
            m_parserFactory = _factory;
        }

        public StandardContentLoader() : this(new StandardParserFactory())
        {
        }
        #endregion

        public void SetParserFactory(IParserFactory _factory)
        {
            m_parserFactory = _factory;
        }

        #region Language loading
        /// <summary>
        /// Loads and parses the given sources into Localizer.Dictionary.
        /// </summary>
        /// <param name="_sources">The sources to load (content, streams or file paths).</param>
        public virtual void Load(params object[] _sources)
        {
            // An empty language list is passed, and the parser decides what that means.
            LoadWithLanguages(new List<string>(), _sources);
        }

        /// <summary>
        /// Loads and parses the given sources into Localizer.Dictionary, for the given languages.
        /// </summary>
        /// <param name="_langs">The languages to load.</param>
        /// <param name="_sources">The sources to load (content, streams or file paths).</param>
        public virtual void LoadWithLanguages(IList<string> _langs, params object[] _sources)
        {
            LoadWithLanguages(_langs, Localizer.Dictionary, _sources);
        }

        public virtual void LoadWithLang(string _lang, params object[] _sources)
        {
            LoadWithLanguages(new List<string>() { _lang }, Localizer.Dictionary, _sources);
        }

        public virtual void LoadWithLanguages(IList<string> _langs, ILangDictionary _dic, params object[] _sources)
        {
            foreach (object source in _sources)
            {
                LoadSource(_langs, _dic, source);
            }
        }

        public virtual void LoadSource(ILangDictionary _dic, object _source)
        {
            LoadSource(new List<string>(), _dic, _source);
        }

        public virtual void LoadSource(string _lang, ILangDictionary _dic, object _source)
        {
            LoadSource(new List<string>() { _lang }, _dic, _source);
        }

        public virtual void LoadSource(IList<string> _langs, ILangDictionary _dic, object _source)
        {
            IParser parser = m_parserFactory.GetParser(_source);
            // The source is prepared according to the parser's declared source type, so the parser
            // interface checks below must agree with it.
            object s = PrepareForParser(parser, _source);

            // A parser that implements none of these interfaces is skipped without any error.
            if (parser is IStringParser)
            {
                ParseFromString(_langs, parser as IStringParser, s as string, _dic);
            }
            else if (parser is IStreamParser)
            {
                ParseFromStream(_langs, parser as IStreamParser, s as System.IO.Stream, _dic);
            }
            else if (parser is IFileParser)
            {
                ParseFromFile(_langs, parser as IFileParser, s as string, _dic);
            }
            else if (parser is ICustomParser)
            {
                ParseCustom(_langs, parser as ICustomParser, s, _dic);
            }
        }
        #endregion

        #region Parsing
        protected void ParseFromString(IList<string> _langs, IStringParser _parser, string _content, ILangDictionary _dic)
        {
            _parser.ParseIntoDictionary(_content, _dic, _langs);
        }

        protected void ParseFromStream(IList<string> _langs, IStreamParser _parser, System.IO.Stream _stream, ILangDictionary _dic)
        {
            _parser.ParseIntoDictionary(_stream, _dic, _langs);
        }

        protected void ParseFromFile(IList<string> _langs, IFileParser _parser, string _filepath, ILangDictionary _dic)
        {
            _parser.ParseIntoDictionary(_filepath, _dic, _langs);
        }

        protected virtual void ParseCustom(IList<string> _langs, ICustomParser _parser, object _source, ILangDictionary _dic)
        {
            // Custom sources always throw here; subclasses must override to support them.
            throw new NotImplementedException("Custom parsing is not implemented. You should create a subclass of StandardContentLoader or AbstractContentLoader and override ParseCustom().");
        }
        #endregion
    }
}


namespace ValleRia.Localization
{
    /// <summary>
    /// This is the main class you will be using.
    /// Read your language file(s) at the beginning of the project,
    /// and call Localizer.GetText(key) whenever you need localized text.
    /// </summary>
    public static class Localizer
    {
        #region Variables
        private static CompositeDictionary m_dictionary;
        private static object m_lock;
        #endregion

        #region Constructors
        static Localizer()
        {
            m_lock = new object();
            m_dictionary = new CompositeDictionary();
            m_dictionary.Name = "TextLocalizerDict";
            // The handler is read from LocalizerConfig once, at first use of Localizer; changing
            // LocalizerConfig.MissingEntryHandler later does not affect this dictionary.
            m_dictionary.SetMissingEntryHandler(LocalizerConfig.MissingEntryHandler);
        }
        #endregion

        #region Events
        /// <summary>
        /// Triggered when language is changed.
        /// Parameters are: the ILangDictionary of this dictionary, the new language and the old language.
        /// </summary>
        public static event Action<ILangDictionary, string, string> OnGlobalLanguageChanged
        {
            add
            {
                // The lock only guards event subscription; lookups and other calls on the
                // dictionary are not locked.
                lock (m_lock)
                {
                    m_dictionary.OnGlobalLanguageChanged += value;
                }
            }
            remove
            {
                lock (m_lock)
                {
                    m_dictionary.OnGlobalLanguageChanged -= value;
                }
            }
        }

        /// <summary>
        /// Triggered when language is changed.
        /// Parameters are: the ILangDictionary of this dictionary, the new language and the old language.
        /// </summary>
        public static event Action<ILangDictionary, string, string> OnLanguageChanged
        {
            add
            {
                lock (m_lock)
                {
                    m_dictionary.OnLanguageChanged += value;
                }
            }
            remove
            {
                lock (m_lock)
                {
                    m_dictionary.OnLanguageChanged -= value;
                }
            }
        }
        #endregion

        #region General
        /// <summary>
        /// The Localizer's dictionary.
        /// You shouldn't need that.
        /// </summary>
        public static ILangDictionary Dictionary
        {
            get
            {
                return m_dictionary;
            }
        }

        /// <summary>
        /// The Localizer's global dictionary.
        /// You shouldn't need that.
        /// </summary>
        public static ILangDictionary GlobalDictionary
        {
            get
            {
                return m_dictionary.GlobalDictionary;
            }
        }
        #endregion

        #region Dictionaries management
        /// <summary>
        /// Adds a new dictionary to the composite.
        /// </summary>
        /// <param name="_dic">The ILangDictionary to add.</param>
        public static void AddDictionary(ILangDictionary _dic)
        {
            m_dictionary.AddDictionary(_dic);
        }

        /// <summary>
        /// Removes a dictionary with the given id.
        /// </summary>
        /// <param name="_id">The id or name of the dictionary to remove.</param>
        public static void RemoveDictionary(string _id)
        {
            m_dictionary.RemoveDictionary(_id);
        }

        /// <summary>
        /// Gets the dictionary with the given id.
        /// </summary>
        /// <param name="_id">The id of the dictionary to return.</param>
        /// <returns>The ILangDictionary of that id, or null if not found.</returns>
        public static ILangDictionary GetDictionary(string _id)
        {
            return m_dictionary.GetDictionary(_id);
        }
        #endregion

        #region Fallback functioning
        /// <summary>
        /// Sets the global fallback function.
        /// The default is FallbackFunctions.EmptyString which returns an empty string when the word is not found.
        /// </summary>
        /// <param name="_func">Fallback function taking the word and the language as parameters, returning a string. Rules are up to you here.</param>
        public static void SetFallbackFunc(Func<string, string, string> _func)
        {
            m_dictionary.SetFallbackFunc(_func);
        }

        /// <summary>
        /// Gets the global fallback function.
        /// </summary>
        /// <returns>The global fallback function.</returns>
        public static Func<string, string, string> GetFallbackFunc()
        {
            return m_dictionary.GetFallbackFunc();
        }
        #endregion

        #region Plural rule management
        public static void SetPluralRule(IPluralRule _rule)
        {
            m_dictionary.SetPluralRule(_rule);
        }
        #endregion

        #region Missing entry handling
        public static void SetMissingEntryHandler(IMissingEntryHandler _handler)
        {
            m_dictionary.SetMissingEntryHandler(_handler);
        }

        public static IList<MissingEntry> GetMissingEntries()
        {
            return m_dictionary.GetMissingEntries();
        }
        #endregion

        #region Language management
        /// <summary>
        /// Adds the given laguage.
        /// </summary>
        /// <param name="_lang">Language name or id.</param>
        public static void AddLanguage(string _lang)
        {
            m_dictionary.AddLanguage(_lang);
        }

        /// <summary>
        /// Removes the given laguage.
        /// Note: the language may still exist in entries, if words have been previously added
        /// using this language. You may want to call RemoveLanguageFromAllLemmas() using this
        /// language to remove it from all dictionary words.
        /// </summary>
        /// <param name="_lang">Language name or id.</param>
        /// <returns>True if the language was removed, false otherwise.</returns>
        public static bool RemoveLanguage(string _lang)
        {
            return m_dictionary.RemoveLanguage(_lang);
        }

        /// <summary>
        /// Checks if the dictionary has the language with the given name.
        /// </summary>
        public static bool HasLanguage(string _lang)
        {
            return m_dictionary.HasLanguage(_lang);
        }

        /// <summary>
        /// Gets all the languages registered in the dictionary.
        /// </summary>
        public static IList<string> Languages
        {
            get
            {
                return m_dictionary.Languages;
            }
        }
        #endregion

        #region Lemma (word) management

        /// <summary>
        /// Adds a new lemma to the dictionary.
        /// If a lemma already exists with the same word, it will be replaced.
        /// </summary>
        /// <param name="_lemma">The lemma to add to the dictionary.</param>
        public static void AddLemma(Lemma _lemma)
        {
            m_dictionary.AddLemma(_lemma);
        }

        /// <summary>
        /// Looks for a lemma with the given word and if found adds the language to it,
        /// otherwise creates a new entry with the given language.
        /// </summary>
        /// <param name="_word">The word to add/modify.</param>
        /// <param name="_lstr">The ILocalizedString to add/modify.</param>
        public static void AddLemma(string _word, ILocalizedString _lstr)
        {
            m_dictionary.AddLemma(_word, _lstr);
        }

        /// <summary>
        /// Removes the lemma with the given word.
        /// </summary>
        /// <param name="_word">The lemma's word.</param>
        /// <returns>True if found and removed, false otherwise.</returns>
        public static bool RemoveLemma(string _word)
        {
            return m_dictionary.RemoveLemma(_word);
        }

        /// <summary>
        /// Removes all lemmas in the collection.
        /// </summary>
        public static void RemoveAllLemmas()
        {
            m_dictionary.RemoveAllLemmas();
        }

        /// <summary>
        /// Removes a language from all words.
        /// Useful in the case you've removed a language from the list of languages and
        /// want to reclaim memory by removing the language from all words as well.
        /// </summary>
        /// <param name="_lang">Language name or id.</param>
        public static void RemoveLanguageFromAllLemmas(string _lang)
        {
            m_dictionary.RemoveLanguageFromAllLemmas(_lang);
        }

        /// <summary>
        /// Checks if there is a lemma with the given word.
        /// </summary>
        /// <param name="_word">The word to search for.</param>
        /// <returns>True if found, false otherwise.</returns>
        public static bool WordExists(string _word)
        {
            return m_dictionary.WordExists(_word);
        }

        /// <summary>
        /// Checks if there is a lemma with the given word and registered with the given language.
        /// </summary>
        /// <param name="_word">The word to search for.</param>
        /// <param name="_lang">The language id or name.</param>
        /// <returns>True if found, false otherwise.</returns>
        public static bool WordExists(string _word, string _lang)
        {
            return m_dictionary.WordExists(_word, _lang);
        }

        /// <summary>
        /// Checks if there is a lemma with the given word and registered with the current language.
        /// </summary>
        /// <param name="_word">The word to search for.</param>
        /// <returns>True if found, false otherwise.</returns>
        public static bool WordExistsInCurrentLang(string _word)
        {
            return WordExists(_word, CurrentLang);
        }

        /// <summary>
        /// Gets the lemma with the given word.
        /// </summary>
        /// <param name="_word">The lemma's word.</param>
        /// <returns>The lemma if found, or null otherwise.</returns>
        public static Lemma GetLemma(string _word)
        {
            return m_dictionary.GetLemma(_word);
        }

        #endregion

        #region Current and default language management

        /// <summary>
        /// Gets/sets the current language name or id.
        /// </summary>
        public static string CurrentLang
        {
            get
            {
                return m_dictionary.CurrentLang;
            }
            set
            {
                m_dictionary.CurrentLang = value;
            }
        }

        /// <summary>
        /// Gets/sets the default language name or id.
        /// </summary>
        public static string DefaultLang
        {
            get
            {
                return m_dictionary.DefaultLang;
            }
            set
            {
                m_dictionary.DefaultLang = value;
            }
        }

        #endregion

        #region Text translation methods

        /// <summary>
        /// Gets a translation of the given word/lemma, using the current language.
        /// </summary>
        /// <param name="_word">The word to translate.</param>
        /// <param name="_fallback">(Optional) The word to fall back to in case there is no translation.</param>
        /// <returns>A translation in the current language, or the given fallback (if set), or the fallback function result otherwise.</returns>
        public static string GetText(string _word, string _fallback = null)
        {
            return GetTextInLang(_word, CurrentLang, _fallback);
        }

        /// <summary>
        /// Gets a translation of the given word/lemma, using the default language.
        /// </summary>
        /// <param name="_word">The word to translate.</param>
        /// <param name="_fallback">(Optional) The word to fall back to in case there is no translation.</param>
        /// <returns>A translation in the current language, or the given fallback (if set), or the fallback function result otherwise.</returns>
        public static string GetTextInDefaultLang(string _word, string _fallback = null)
        {
            return GetTextInLang(_word, DefaultLang, _fallback);
        }

        /// <summary>
        /// Gets a translation of the given word/lemma, using the given language.
        /// </summary>
        /// <param name="_word">The word to translate.</param>
        /// <param name="_lang">The language in which the translation is needed.</param>
        /// <param name="_fallback">(Optional) The word to fall back to in case there is no translation.</param>
        /// <returns>A translation in the current language, or the given fallback (if set), or the fallback function result otherwise.</returns>
        public static string GetTextInLang(string _word, string _lang, string _fallback = null)
        {
            return m_dictionary.GetTextInLang(_word, _lang, _fallback);
        }

        /// <summary>
        /// Gets the translation from the given lemma, in the current language, or the given fallback in case it doesn't exists.
        /// </summary>
        /// <param name="_lemma">The lemma to find a translation for.</param>
        /// <param name="_fallback">(Optional) The word to fall back to in case there is no translation.</param>
        /// <returns>A translation in the current language, or the given fallback (if set), or the fallback function result otherwise.</returns>
        public static string GetText(Lemma _lemma, string _fallback = null)
        {
            return m_dictionary.GetText(_lemma, _fallback);
        }

        /// <summary>
        /// Gets a translation of the given word/lemma, with the given domain, using the current language.
        /// </summary>
        /// <param name="_word">The word to translate.</param>
        /// <param name="_domain">The domain of the word.</param>
        /// <param name="_fallback">(Optional) The word to fall back to in case there is no translation.</param>
        /// <returns>The translated word, or the fallback (if provided).</returns>
        public static string GetTextForDomain(string _word, string _domain, string _fallback = null)
        {
            return m_dictionary.GetTextForDomain(_word, _domain, _fallback);
        }

        /// <summary>
        /// Gets a translation of the given word/lemma, with the given domain, using the given language.
        /// </summary>
        /// <param name="_word">The word to translate.</param>
        /// <param name="_lang">The language in which the translation is needed.</param>
        /// <param name="_domain">The domain of the word.</param>
        /// <param name="_fallback">(Optional) The word to fall back to in case there is no translation.</param>
        /// <returns>The translated word, or the fallback (if provided).</returns>
        public static string GetTextForDomainInLang(string _word, string _lang, string _domain, string _fallback = null)
        {
            return m_dictionary.GetTextForDomainInLang(_word, _lang, _domain, _fallback);
        }

        /// <summary>
        /// Gets a translation of the given word/lemma, using the current language, for the given quantity.
        /// </summary>
        /// <param name="_word">The word to translate.</param>
        /// <param name="_quantity">A quantity used for picking the correct translation if dynamic words are needed (such as plural forms).</param>
        /// <param name="_pluralRule">The type of plural rule to use, in Unicode CLDR format. Refer to each implementing class of IPluralRule for more details.</param>
        /// <param name="_fallback">(Optional) The word to fall back to in case there is no translation.</param>
        /// <returns>A translation in the current language, or the given fallback (if set), or the fallback function result otherwise.</returns>
        public static string GetTextWithQuantity(string _word, float _quantity, string _pluralRule = PluralConsts.PLURAL_TYPE_CARDINAL, string _fallback = null)
        {
            return m_dictionary.GetTextWithQuantity(_word, _quantity, _pluralRule, _fallback);
        }

        /// <summary>
        /// Gets a translation of the given word/lemma, using the given language, for the given quantity.
        /// </summary>
        /// <param name="_word">The word to translate.</param>
        /// <param name="_quantity">A quantity used for picking the correct translation if dynamic words are needed (such as plural forms).</param>
        /// <param name="_lang">The language in which the translation is needed.</param>
        /// <param name="_pluralRule">The type of plural rule to use, in Unicode CLDR format. Refer to each implementing class of IPluralRule for more details.</param>
        /// <param name="_fallback">(Optional) The word to fall back to in case there is no translation.</param>
        /// <returns>A translation in the current language, or the given fallback (if set), or the fallback function result otherwise.</returns>
        public static string GetTextWithQuantityInLang(string _word, float _quantity, string _lang, string _pluralRule = PluralConsts.PLURAL_TYPE_CARDINAL, string _fallback = null)
        {
            return m_dictionary.GetTextWithQuantityInLang(_word, _quantity, _lang, _pluralRule, _fallback);
        }

        #region These functions, taking function params, are only useful in rare cases. If you're unsure, don't use them.
        /// <summary>
        /// Gets a translation of the given word/lemma, using the current language.
        /// </summary>
        /// <param name="_word">The word to translate.</param>
        /// <param name="_fallback">An _alternative_ fallback function. If this is set, the global fallback function will _NOT_ be called.</param>
        /// <returns>A translation in the current language, or the given fallback (if set), or the fallback function result otherwise.</returns>
        public static string GetText(string _word, Func<string, string, string> _fallback)
        {
            // The fallback function is always called, even when the word is found, and its result
            // is passed on as the plain fallback.
            return GetText(_word, _fallback(_word, CurrentLang));
        }

        /// <summary>
        /// Gets a translation of the given word/lemma, using the default language.
        /// </summary>
        /// <param name="_word">The word to translate.</param>
        /// <param name="_fallback">An _alternative_ fallback function. If this is set, the global fallback function will _NOT_ be called.</param>
        /// <returns>A translation in the current language, or the given fallback (if set), or the fallback function result otherwise.</returns>
        public static string GetTextInDefaultLang(string _word, Func<string, string, string> _fallback)
        {
            return GetTextInDefaultLang(_word, _fallback(_word, DefaultLang));
        }

        /// <summary>
        /// Gets a translation of the given word/lemma, using the given language.
        /// </summary>
        /// <param name="_word">The word to translate.</param>
        /// <param name="_lang">The language in which the translation is needed.</param>
        /// <param name="_fallback">An _alternative_ fallback function. If this is set, the global fallback function will _NOT_ be called.</param>
        /// <returns>A translation in the current language, or the given fallback (if set), or the fallback function result otherwise.</returns>
        public static string GetTextInLang(string _word, string _lang, Func<string, string, string> _fallback)
        {
            return GetTextInLang(_word, _lang, _fallback(_word, _lang));
        }

        /// <summary>
        /// Gets a translation of the given word/lemma, with the given domain, using the current language.
        /// </summary>
        /// <param name="_word">The word to translate.</param>
        /// <param name="_domain">The domain of the word.</param>
        /// <param name="_fallback">An _alternative_ fallback function. If this is set, the global fallback function will _NOT_ be called.</param>
        /// <returns>The translated word, or the fallback (if provided).</returns>
        public static string GetTextForDomain(string _word, string _domain, Func<string, string, string> _fallback)
        {
            return GetTextForDomain(_word, _domain, _fallback(_word, CurrentLang));
        }

        /// <summary>
        /// Gets a translation of the given word/lemma, with the given domain, using the given language.
        /// </summary>
        /// <param name="_word">The word to translate.</param>
        /// <param name="_lang">The language in which the translation is needed.</param>
        /// <param name="_domain">The domain of the word.</param>
        /// <param name="_fallback">An _alternative_ fallback function. If this is set, the global fallback function will _NOT_ be called.</param>
        /// <returns>The translated word, or the fallback (if provided).</returns>
        public static string GetTextForDomainInLang(string _word, string _lang, string _domain, Func<string, string, string> _fallback)
        {
            return GetTextForDomainInLang(_word, _lang, _domain, _fallback(_word, _lang));
        }

        /// <summary>
        /// Gets a translation of the given word/lemma, using the current language, for the given quantity.
        /// </summary>
        /// <param name="_word">The word to translate.</param>
        /// <param name="_quantity">A quantity used for picking the correct translation if dynamic words are needed (such as plural forms).</param>
        /// <param name="_pluralRule">The type of plural rule to use, in Unicode CLDR format. Refer to each implementing class of IPluralRule for more details.</param>
        /// <param name="_fallback">An _alternative_ fallback function. If this is set, the global fallback function will _NOT_ be called.</param>
        /// <returns>A translation in the current language, or the given fallback (if set), or the fallback function result otherwise.</returns>
        public static string GetTextWithQuantity(string _word, float _quantity, Func<string, string, string> _fallback, string _pluralRule = PluralConsts.PLURAL_TYPE_CARDINAL)
        {
            // The alternative fallback is evaluated in the current language before the plural key
            // is resolved.
            return GetTextWithQuantity(_word, _quantity, _pluralRule, _fallback(_word, CurrentLang));
        }

        /// <summary>
        /// Gets a translation of the given word/lemma, using the given language, for the given quantity.
        /// </summary>
        /// <param name="_word">The word to translate.</param>
        /// <param name="_quantity">A quantity used for picking the correct translation if dynamic words are needed (such as plural forms).</param>
        /// <param name="_lang">The language in which the translation is needed.</param>
        /// <param name="_pluralRule">The type of plural rule to use, in Unicode CLDR format. Refer to each implementing class of IPluralRule for more details.</param>
        /// <param name="_fallback">An _alternative_ fallback function. If this is set, the global fallback function will _NOT_ be called.</param>
        /// <returns>A translation in the current language, or the given fallback (if set), or the fallback function result otherwise.</returns>
        public static string GetTextWithQuantityInLang(string _word, float _quantity, string _lang, Func<string, string, string> _fallback, string _pluralRule = PluralConsts.PLURAL_TYPE_CARDINAL)
        {
            return GetTextWithQuantityInLang(_word, _quantity, _lang, _pluralRule, _fallback(_word, _lang));
        }
        #endregion

        #region Format methods

        /// <summary>
        /// Gets a formatted text with the given objects.
        /// </summary>
        /// <param name="_word">The word/lemma to translate.</param>
        /// <param name="_objects">The objects to replace the placeholders with.</param>
        /// <returns>A string with the words placed in.</returns>
        public static string GetFormattedText(string _word, params object[] _objects)
        {
            return m_dictionary.GetFormattedText(_word, CurrentLang, _objects);
        }

        /// <summary>
        /// Gets a formatted text with the given objects, placed in keyword (or "named") placeholders.
        /// </summary>
        /// <param name="_word">The word/lemma to translate.</param>
        /// <param name="_objects">The objects to replace the placeholders with, ordered by key-value-key-value</param>
        /// <returns>A string with the words placed in.</returns>
        public static string GetFormattedTextNamed(string _word, params object[] _objects)
        {
            return m_dictionary.GetFormattedTextNamed(_word, CurrentLang, _objects);
        }
        #endregion

        #endregion

        #region Custom transformers management

        /// <summary>
        /// Adds a custom text transformer.
        /// Having passed the default built-in transformations,
        /// the transformed text will be passed to this custom transformer.
        /// </summary>
        /// <param name="_id">An id for this custom transformer. This id must be unique, otherwise it will replace an existing transformer of the same id.</param>
        /// <param name="_transformer">The ICustomTextTransformer to perform the transformation.</param>
        public static void AddCustomTransformer(string _id, ICustomTextTransformer _transformer)
        {
            TextTransformer.AddCustomTransformer(_id, _transformer);
        }

        /// <summary>
        /// Removes a custom text transformer given its id.
        /// </summary>
        /// <param name="_id">The id of this custom transformer as supplied when it was added.</param>
        /// <returns>True if it was removed, false otherwise.</returns>
        public static bool RemoveCustomTransformer(string _id)
        {
            return TextTransformer.RemoveCustomTransformer(_id);
        }

        #endregion
    }
}


namespace ValleRia.Localization
{
    #region Constants/conventions
    /// <summary>
    /// Static class for centralized configuration and plugin of the Localizer.
    /// </summary>
    public static class LocalizerConfig
    {
        #region Constructors
        static LocalizerConfig()
        {
            // "::" separates word and domain, with the word placed first.
            DomainConfig = new DomainConfiguration("::", DomainConfiguration.FormatType.WordFirst);
            // With the escaped braces a key "name" gives the placeholder "{name}".
            NamedPlaceholderFormat = "{{{0}}}";

            ContentPreprocessor = new AsIsTranslationProcessor();

            // Assigned before Localizer is first used so its static constructor picks up the
            // in-memory handler.
            MissingEntryHandler = new MemoizedMissingEntryHandler();
        }
        #endregion

        #region Language conventions
        public static DomainConfiguration DomainConfig { get; set; }
        public static string NamedPlaceholderFormat { get; set; }
        #endregion

        #region Content pre-processor
        public static ITranslationProcessor ContentPreprocessor { get; set; }
        #endregion

        #region Missing entry handling
        public static IMissingEntryHandler MissingEntryHandler { get; set; }
        #endregion
    }
    #endregion
}


namespace ValleRia.Localization
{
    /// <summary>
    /// To use localizer with extensions (such as .Translated()), just add 'using ValleRia.Localization' on top of your scripts.
    /// </summary>
    public static class LocalizerExtensions
    {
        /// <summary>
        /// Extension method to get the translation of a word/lemma in the current language.
        /// </summary>
        /// <param name="_word">The word/lemma to find the translation for.</param>
        /// <param name="_fallback">An optional fallback value if not found. If this is not set, the fallback function will still return a value if the word doesn't have any translation</param>
        /// <returns>The translation.</returns>
        public static string Translated(this string _word, string _fallback = null)
        {
            return Localizer.GetText(_word, _fallback);
        }

        /// <summary>
        /// Extension method to get the translation of a word/lemma in the current language, inserted into a formatted string.
        /// </summary>
        /// <param name="_word">The word/lemma to find the translation for.</param>
        /// <param name="_objects">The objects to replace placeholders with.</param>
        /// <returns>The translation, formatted.</returns>
        public static string TranslatedFormatted(this string _word, params object[] _objects)
        {
            return Localizer.GetFormattedText(_word, _objects);
        }

        /// <summary>
        /// Extension method to get the translation of a word/lemma in the given language.
        /// </summary>
        /// <param name="_word">The word/lemma to find the translation for.</param>
        /// <param name="_lang">The language in which you want to find the translation.</param>
        /// <param name="_fallback">An optional fallback value if not found. If this is not set, the fallback function will still return a value if the word doesn't have any translation</param>
        /// <returns>The translation.</returns>
        public static string TranslatedIn(this string _word, string _lang, string _fallback = null)
        {
            return Localizer.GetTextInLang(_word, _lang, _fallback);
        }

        public static string TranslatedInDefault(this string _word, string _lang, string _fallback = null)
        {
            // The language argument is not used; the text comes from the default language.
            return Localizer.GetTextInDefaultLang(_word, _fallback);
        }
    }
}


namespace ValleRia.Localization
{
    /// <summary>
    /// This class allows to handle missing entries with an array of registered handlers.
    /// </summary>
    public class CompositeMissingEntryHandler : IMissingEntryHandler
    {
        private IList<IMissingEntryHandler> m_handlers;

        public CompositeMissingEntryHandler() : this(new List<IMissingEntryHandler>())
        {
        }
        public CompositeMissingEntryHandler(params IMissingEntryHandler[] _handlers) : this(_handlers.AsEnumerable())
        {
        }

        public CompositeMissingEntryHandler(IEnumerable<IMissingEntryHandler> _handlers)
        {
            // The handler list is copied, so later changes to the passed collection do not affect
            // this composite.
            m_handlers = _handlers.ToList();
        }

        public void HandleMissingEntry(string _dicName, string _word, string _lang)
        {
            // Every handler is notified, in registration order.
            foreach (IMissingEntryHandler i in m_handlers)
            {
                i.HandleMissingEntry(_dicName, _word, _lang);
            }
        }

        public MissingEntry GetMissingEntry(string _word)
        {
            // Returns the first non-null entry in registration order; entries from later handlers
            // for the same word are not merged.
            foreach (IMissingEntryHandler i in m_handlers)
            {
                MissingEntry e = i.GetMissingEntry(_word);
                if (e != null)
                {
                    return e;
                }
            }

            return null;
        }

        public IList<MissingEntry> AllMissingEntries
        {
            get
            {
                // Concatenates all handlers' lists without merging, so the same word may appear
                // once per handler.
                List<MissingEntry> entries = new List<MissingEntry>();
                foreach (IMissingEntryHandler i in m_handlers)
                {
                    entries.AddRange(i.AllMissingEntries);
                }

                return entries;
            }
        }
    }
}


namespace ValleRia.Localization
{
    /// <summary>
    /// This missing entry handler stores missing entries on disk.
    /// Entries are sorted by day in directories.
    /// </summary>
    public class FileStorageMissingEntryHandler : IMissingEntryHandler
    {
        #region Constants
        private const string FILE_EXT = ".txt";
        #endregion

        private string m_root;

        public FileStorageMissingEntryHandler(string _filePath = null)
        {
            if (_filePath == null)
            {
                // With no path given, entries go under the system temp folder, so they can be
                // cleared by the operating system.
                m_root = IO.IOUtils.CombinePaths(System.IO.Path.GetTempPath(), "ValleRia", "Localizer", "MissingEntries");
            }
            else
            {
                m_root = _filePath;
            }

            // Today's directory is created before cleanup runs, so it exists when the cleanup
            // compares names and is never removed on construction.
            IO.IOUtils.CreateDirectory(TodaysPath);
            // Cleanup runs only once, at construction; an instance kept across several days does
            // not prune again.
            CleanUpFiles();
        }

        #region IMissingEntryHandler implementation
        /// <summary>
        /// Reads every day directory for the word, adds the language, then writes the merged entry
        /// into today's directory; older copies stay on disk and are merged again when read.
        /// </summary>
        public void HandleMissingEntry(string _dicName, string _word, string _lang)
        {
            // Try and load from disk
            MissingEntry e = LoadEntryFromDisk(_word);
            if (e != null)
            {
                // Duplicate languages are ignored, so repeated lookups of the same missing word in
                // the same language do not grow the entry.
                e.AddMissingLanguage(_lang);
            }
            else
            {
                e = new MissingEntry(_dicName, _word, _lang);
            }

            // Store on disk
            StoreMissingEntry(e);
        }

        public MissingEntry GetMissingEntry(string _word)
        {
            return LoadEntryFromDisk(_word);
        }

        public IList<MissingEntry> AllMissingEntries
        {
            get
            {
                Dictionary<string, MissingEntry> entries = new Dictionary<string, MissingEntry>();

                foreach (string dir in IO.IOUtils.GetDirectories(RootPath))
                {
                    foreach (string file in IO.IOUtils.GetFiles(dir))
                    {
                        string ext = System.IO.Path.GetExtension(file);
                        string word = System.IO.Path.GetFileNameWithoutExtension(file);
                        // Files without the ".txt" extension are ignored, so other files in the
                        // day directories never reach the parser.
                        if (ext != FILE_EXT)
                            continue;

                        string c = IO.IOUtils.ReadFile(file);

                        MissingEntry entry = UnserializeEntry(c);
                        // Unreadable files are skipped so one corrupt entry does not stop the
                        // listing of the others.
                        if (entry == null)
                            continue;

                        MissingEntry existingEntry;
                        // The same word can appear in several day directories; their languages are
                        // merged into one entry instead of producing duplicates.
                        if (entries.TryGetValue(word, out existingEntry))
                        {
                            // Already loaded an entry for that key/word
                            // Merge
                            existingEntry.AddMissingLanguages(entry.Languages);
                        }
                        else
                        {
                            // First time we are reading the entry!
                            existingEntry = entry;
                        }

                        // Keyed by the word stored inside the file rather than the file name, so a
                        // file whose content names another word still merges under that word.
                        entries[existingEntry.Word] = existingEntry;
                    }
                }

                // Flattens the map into its values; the order of the returned list follows the
                // dictionary's enumeration and carries no meaning.
                List<MissingEntry> entriesList = entries.ToList().ConvertAll(delegate (KeyValuePair<string, MissingEntry> item)
                {
                    return item.Value;
                });

                return entriesList;
            }
        }
        #endregion

        private MissingEntry LoadEntryFromDisk(string _word)
        {
            MissingEntry entry = null;

            // The word is used directly as the file name, so a word must be a valid file name on
            // the platform for this to work.
            string filename = _word + FILE_EXT;

            // Do it for each day!
            foreach (string dir in IO.IOUtils.GetDirectories(RootPath))
            {
                string filepath = IO.IOUtils.CombinePaths(dir, filename);
                if (!IO.IOUtils.FileExists(filepath))
                    continue;


                string c = IO.IOUtils.ReadFile(filepath);

                MissingEntry readEntry = UnserializeEntry(c);
                if (readEntry == null)
                    continue;

                // The first readable file gives the dictionary name; later days only add
                // languages.
                if (entry == null)
                {
                    entry = readEntry;
                }
                else
                {
                    entry.AddMissingLanguages(readEntry.Languages);
                }
            }

            return entry;
        }

        private void StoreMissingEntry(MissingEntry _entry)
        {
            // Overwrites today's file for the word with the full merged entry.
            IO.IOUtils.WriteFile(IO.IOUtils.CombinePaths(TodaysPath, _entry.Word + FILE_EXT), SerializeEntry(_entry));
        }

        private void CleanUpFiles()
        {
            string today = GetTodaysDirName();

            // We only want to keep today's directory and the most recent one before it
            IList<string> dirs = IO.IOUtils.GetDirectories(RootPath);
            // Directories are sorted newest first by the date in their name; a name that does not
            // parse as "yyyy-MM-dd" sorts as DateTime.MinValue, so it lands at the end and is
            // deleted unless it is the only dated candidate left.
            dirs = dirs.OrderByDescending(delegate (string item)
            {
                // Parse folder name into DateTime
                int y = 0;
                int m = 0;
                int d = 0;

                try
                {
                    // Folder has to be formatted "yyyy-MM-dd"
                    string name = System.IO.Path.GetFileName(item);

                    string[] split = name.Split(new char[] { '-' }, System.StringSplitOptions.RemoveEmptyEntries);
                    // A name such as "2023-04-07" splits into three parts and yields that day;
                    // fewer than three parts throws, which the catch below turns into MinValue.
                    y = Convert.ToInt32(split[0]);
                    m = Convert.ToInt32(split[1]);
                    d = Convert.ToInt32(split[2]); // will discard hours and get to beginning of that particular day

                    return new DateTime(y, m, d);
                }
                catch (Exception) { }

                return DateTime.MinValue;
            }).ToList();

            // Skip today's dir
            // Then keep the next (most recent) dir
            // Delete the rest

            bool firstOneFound = false;

            foreach (string dir in dirs)
            {
                string dirName = System.IO.Path.GetFileName(dir);

                // Today's directory is always kept whatever its position in the sorted list.
                if (dirName == today)
                    continue;

                // The first non-today directory in newest-first order is the most recent earlier
                // day; it is kept and every directory after it is removed.
                if (!firstOneFound)
                {
                    firstOneFound = true;
                    continue;
                }

                // Recursive delete removes the day directory together with all its entry files.
                System.IO.Directory.Delete(dir, true);
            }

        }

        #region Serialization methods
        private string SerializeEntry(MissingEntry _entry)
        {
            // Format is word‡‡lang1,lang2‡‡dicName; a word or dictionary name containing "‡‡", or
            // a language containing ",", would not read back the same.
            return string.Format("{0}‡‡{1}‡‡{2}", _entry.Word, string.Join(",", _entry.Languages.ToArray()), _entry.DictionaryName);
        }

        private MissingEntry UnserializeEntry(string _serialized)
        {
            try
            {
                //word‡‡lang1,lang2,lang3‡‡dicName
                string[] spl1 = _serialized.Split(new string[] { "‡‡" }, System.StringSplitOptions.RemoveEmptyEntries);
                string word = spl1[0];
                string[] langs = spl1[1].Split(new string[] { "," }, System.StringSplitOptions.RemoveEmptyEntries);
                string dicName = spl1[2];

                return new MissingEntry(dicName, word, langs.ToList());
            }
            catch (Exception x)
            {
                // Failures are logged and return null so callers can skip the entry instead of
                // throwing.
                UnityEngine.Debug.LogError("Error while unserializing missing entry: " + _serialized + ". Error: " + x);
                return null;
            }
        }
        #endregion

        #region Paths and dates utilities
        private string RootPath
        {
            get
            {
                return m_root;
            }
        }

        private string TodaysPath
        {
            get
            {
                return IO.IOUtils.CombinePaths(RootPath, GetTodaysDirName());
            }
        }

        private static DateTime GetStartOfDay(DateTime _date)
        {
            // Keeps the Kind so the day boundary follows the same clock as the input.
            return new DateTime(_date.Year, _date.Month, _date.Day, 0, 0, 0, _date.Kind);
        }

        private string GetTodaysDirName()
        {
            // one folder per day
            return GetStartOfDay(DateTime.Now).ToString("yyyy-MM-dd");
        }
        #endregion

    }
}


namespace ValleRia.Localization
{
    /// <summary>
    /// This missing entry handler keeps all missing entries in memory.
    /// </summary>
    public class MemoizedMissingEntryHandler : IMissingEntryHandler
    {
        private MissingEntryCollection m_missing;

        public MemoizedMissingEntryHandler()
        {
            m_missing = new MissingEntryCollection();
        }

        #region IMissingEntryHandler implementation
        public void HandleMissingEntry(string _dicName, string _word, string _lang)
        {
            // Entries are kept for the lifetime of the handler and are never evicted.
            m_missing.AddEntry(_dicName, _word, _lang);
        }

        public MissingEntry GetMissingEntry(string _word)
        {
            return m_missing.GetEntry(_word);
        }

        public IList<MissingEntry> AllMissingEntries
        {
            get
            {
                return m_missing.AllEntries;
            }
        }
        #endregion
    }
}


namespace ValleRia.Localization
{
    /// <summary>
    /// Represents a missing entry, ie. a word that was looked up but couldn't be find in the dictionary.
    /// </summary>
    public class MissingEntry
    {
        public readonly string DictionaryName;
        public readonly string Word;
        public readonly IList<string> Languages;

        public MissingEntry(string _dicName, string _word, string _lang) : this(_dicName, _word, new List<string>() { _lang })
        {
        }

        public MissingEntry(string _dicName, string _word, IList<string> _languages)
        {
            DictionaryName = _dicName;
            Word = _word;
            // The list is stored as given, not copied; AddMissingLanguage changes the caller's
            // list too, and a fixed-size or read-only list makes Add throw.
            Languages = _languages;
        }

        /// <summary>
        /// Adds the given language only if it isn't already registered.
        /// </summary>
        public void AddMissingLanguage(string _lang)
        {
            // Keeps each language at most once per entry.
            if (!Languages.Contains(_lang))
            {
                Languages.Add(_lang);
            }
        }

        public void AddMissingLanguages(IEnumerable<string> _langs)
        {
            foreach (string lang in _langs)
            {
                AddMissingLanguage(lang);
            }
        }
    }
}
