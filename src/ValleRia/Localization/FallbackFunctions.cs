using System;

namespace ValleRia.Localization
{
    /// <summary>
    /// Preinstalled fallback translation functions.
    /// </summary>
    public static class FallbackFunctions
    {
        /// <summary>
        /// <para>Returns an empty string in the following format</para>
        /// <para>string.Empty</para>
        /// </summary>
        public static Func<string, string, string> EmptyString
        {
            get
            {
                // Each read builds a new delegate, so two reads are never the same instance and
                // cannot be used to remove a subscription.
                return (_word, _lang) => string.Empty;
            }
        }

        /// <summary>
        /// <para>Returns null.</para>
        /// <para>null</para>
        /// </summary>
        public static Func<string, string, string> Null
        {
            get
            {
                // A null result leaves it to the caller to notice the missing entry; nothing here
                // substitutes text.
                return (_word, _lang) => null;
            }
        }

        /// <summary>
        /// <para>Returns the base translation.</para>
        /// <para>text</para>
        /// </summary>
        public static Func<string, string, string> DefaultTranslation
        {
            get
            {
                // Delegates to the default language, so a word missing there too yields whatever
                // Localizer returns for it.
                return (_word, _lang) => Localizer.GetTextInDefaultLang(_word);
            }
        }

        /// <summary>
        /// <para>Returns a detailed string representation of the entry.</para>
        /// <para>[text(lang)]</para>
        /// </summary>
        public static Func<string, string, string> MissingEntry
        {
            get
            {
                return (_word, _lang) =>
                {
                    // Example: word "title" and lang "de" give "[title(de)]".
                    return string.Format("[{0}({1})]", _word, _lang);
                };
            }
        }

        /// <summary>
        /// <para>Returns abridged string representation of the entry.</para>
        /// <para>[text]</para>
        /// </summary>
        public static Func<string, string, string> MissingEntryBrief
        {
            get
            {
                return (_word, _lang) =>
                {
                    // The language is dropped; "title" gives "[title]" for every language.
                    return string.Format("[{0}]", _word);
                };
            }
        }
    }
}
