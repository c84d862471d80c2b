using System;
using System.Collections;
using System.Collections.Generic;
using ValleRia.Threading;
using UnityEngine;

namespace ValleRia.Localization
{
    /// <summary>
    /// The AsyncHelper class. This class is used to load language dictionaries and
    /// assets using a Unity coroutine (and a thread inside that routine).
    /// </summary>
    /// <remarks>
    /// This class is used with the the <see cref="AsyncContentLoader"/>
    /// </remarks>
    public class AsyncHelper : MonoBehaviour
    {
        /// <summary>
        /// Runs each source's load on a ThreadedAction and polls it from a coroutine, one source at
        /// a time.
        /// </summary>
        private Action<IList<string>, ILangDictionary, object> m_loadingAction;
        private IList<string> m_languages;
        private ILangDictionary m_dictionary;
        private IList<object> m_sources;
        private Action<AsyncHelper> m_onComplete;


        /// <summary>
        /// Loads the sources.
        /// </summary>
        /// <param name="_action">Loading routine action.</param>
        /// <param name="_langs">Langs to be loaded.</param>
        /// <param name="_dic">Language dictionary where data will be loaded into.</param>
        /// <param name="_sources">Sources to be loaded.</param>
        /// <param name="_onComplete">On complete callback.</param>
        public void LoadSources(Action<IList<string>, ILangDictionary, object> _action, IList<string> _langs, ILangDictionary _dic, IList<object> _sources, Action<AsyncHelper> _onComplete = null)
        {
            m_loadingAction = _action;
            m_languages = _langs;
            m_dictionary = _dic;
            m_sources = _sources;
            m_onComplete = _onComplete;

            // StartCoroutine needs this component to be active; if its object is destroyed first,
            // the callback never comes.
            StartCoroutine(DoLoadSources());
        }

        /// <summary>
        /// Loads a single memory source.
        /// </summary>
        /// <param name="_action">Loading routine action.</param>
        /// <param name="_langs">Langs to be loaded.</param>
        /// <param name="_dic">Language dictionary where data will be loaded into.</param>
        /// <param name="_source">Source to be loaded.</param>
        /// <param name="_onComplete">On complete callback.</param>
        public void LoadSource(Action<IList<string>, ILangDictionary, object> _action, IList<string> _langs, ILangDictionary _dic, object _source, Action<AsyncHelper> _onComplete = null)
        {
            // Wraps the single source in a list so both paths share one coroutine.
            LoadSources(_action, _langs, _dic, new List<object>() { _source }, _onComplete);
        }       

        private IEnumerator DoLoadSources()
        {
            for (int i = 0; i < m_sources.Count      ; ++i)
            {
                // Sources load in order, not in parallel; all threads write into the same
                // dictionary one after another.
                ThreadedAction<IList<string>, ILangDictionary, object> loadingThread = new ThreadedAction<IList<string>, ILangDictionary, object>(m_loadingAction, m_languages, m_dictionary, m_sources[i]);
                loadingThread.Start();

                while (!loadingThread.IsDone)
                {
                    // Waits a frame at a time until the worker thread reports done.
                    yield return null;
                }
                // One more frame between sources spreads the work across frames.
                yield return null;
            }

            if (m_onComplete != null)
            {
                m_onComplete(this);
            }
        }
    }
}
