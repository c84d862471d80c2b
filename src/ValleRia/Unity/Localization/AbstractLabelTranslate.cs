/*
 * Base for text labels that show a translated word. Inspector fields pick the word id, the
 * language and the text transformation. GetTranslation fetches the text for that language and then
 * passes it, with the same language, through TextTransformer. Subclasses decide where the text
 * goes by implementing Execute, and m_autoUpdate decides whether the label registers for language
 * updates.
 */
using System;
using ValleRia.Localization;
using ValleRia.Logging;
using UnityEngine;

namespace ValleRia.Unity.Localization
{
    [ExecuteInEditMode]
    public abstract class AbstractLabelTranslate : AbstractUIScript
    {
        public string m_wordID;
        public TextTransformer.LetterTransformation m_letterTransformation;
        public string m_customTranformerID;
        public LanguageMode m_languageMode;
        public string m_customLang;

        public bool m_autoUpdate = true;

        protected bool HasWord()
        {
            return !String.IsNullOrEmpty(m_wordID);
        }

        protected string GetTranslation()
        {
            return TextTransformer.Transform(m_wordID, TranslationLanguage, GetTranslation(m_wordID), m_letterTransformation, m_customTranformerID);
        }

        /// <summary>
        /// This property and the GetTranslation(string) overload switch on the same mode and must
        /// be kept in step. Otherwise the transformer is given a language different from the one
        /// the text came from.
        /// </summary>
        private string TranslationLanguage
        {
            get
            {
                switch (m_languageMode)
                {
                    case LanguageMode.CurrentLang:
                        return Localizer.CurrentLang;
                    case LanguageMode.DefaultLang:
                        return Localizer.DefaultLang;
                    case LanguageMode.CustomLang:
                        // m_customLang is read only in CustomLang mode and is ignored in the other
                        // modes.
                        return m_customLang;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }
        
        private string GetTranslation(string _wordID)
        {
            switch (m_languageMode)
            {
                case LanguageMode.CurrentLang:
                    return Localizer.GetText(_wordID);
                case LanguageMode.DefaultLang:
                    return Localizer.GetTextInDefaultLang(_wordID);
                case LanguageMode.CustomLang:
                    return Localizer.GetTextInLang(_wordID, m_customLang);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        protected override bool ShouldAutoUpdate
        {
            get
            {
                return m_autoUpdate;
            }
        }
    }
}
