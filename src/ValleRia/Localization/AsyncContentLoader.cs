using System;
using System.Collections;
using System.Collections.Generic;
using ValleRia.Logging;
using ValleRia.Threading;
using UnityEngine;

namespace ValleRia.Localization
{
    /// <summary>
    /// Class in charge of loading language dictionaries incrementally.
    /// This class uses AsyncHelper to load each dictionary in a coroutine.
    /// </summary>
    /// <remarks>
    /// This class cannot be used on Monos, only on a base class.
    /// This class is the Unity way of using the <see cref="StandardContentLoader"/>
    /// </remarks>
    public class AsyncContentLoader : StandardContentLoader
    {
        /// <summary>
        /// Static so helper object names stay distinct across all loader instances.
        /// </summary>
        private static int m_cnt = 0;

        private Action m_onComplete;

        /// <summary>
        /// The completion callback fires only once this list is empty, so all loads started on this
        /// loader must finish first.
        /// </summary>
        private List<AsyncHelper> m_runningHelpers;

        /// <inheritdoc />
        public AsyncContentLoader(IParserFactory _factory, Action _onComplete = null) : base (_factory)
        {
            m_onComplete = _onComplete;
            m_runningHelpers = new List<AsyncHelper>();
        }

        /// <inheritdoc />
        public AsyncContentLoader(Action _onComplete = null) : this (new StandardParserFactory(), _onComplete)
        {
        }

        /// <summary>
        /// Sets the on complete callback.
        /// </summary>
        /// <param name="_onComplete">On complete.</param>
        public void SetOnComplete(Action _onComplete)
        {
            m_onComplete = _onComplete;
        }

        /// <summary>
        /// Load the specified _onComplete and _sources. The callback will be set before any loading process begins.
        /// </summary>
        /// <param name="_onComplete">On complete callback.</param>
        /// <param name="_sources">Sources to be loaded.</param>
        public virtual void Load(Action _onComplete, params object[] _sources)
        {
            SetOnComplete(_onComplete);
            Load(_sources);
        }

        /// <summary>
        /// Loads the given sources. When this function is called a new helper object is created for coroutine execution.
        /// Upon completion the callback is executed.
        /// </summary>
        /// <param name="_langs">Languages to load.</param>
        /// <param name="_dic">The dictionary where the translations will be loaded.</param>
        /// <param name="_sources">Sources.</param>
        public override void LoadWithLanguages(IList<string> _langs, ILangDictionary _dic, params object[] _sources)
        {
            var helper = CreateHelper();
            // Each call gets its own helper object; loading itself is delegated to the base class
            // routine on a worker thread.
            helper.LoadSources(base.LoadSource, _langs, _dic, _sources, (h) => OnComplete(h));
        }

        /// <summary>
        /// LoadSource the source. In this function the source is always
        /// a single item. An array in given as the source argument
        /// where only the first parameter of the array is used.
        /// </summary>
        /// <param name="_langs">Langs to be loaded.</param>
        /// <param name="_dic">Language dictionary.</param>
        /// <param name="_source">Source.</param>
        public override void LoadSource(IList<string> _langs, ILangDictionary _dic, object _source)
        {
            var helper = CreateHelper();
            helper.LoadSource(base.LoadSource, _langs, _dic, _source, (h) => OnComplete(h));
        }

        private AsyncHelper CreateHelper()
        {
            // DontDestroyOnLoad keeps the coroutine alive across scene changes; the object is
            // destroyed in OnComplete.
            var go = new GameObject("Localization.AsyncLoader_" + m_cnt);
            UnityEngine.Object.DontDestroyOnLoad(go);
            var helper = go.AddComponent<AsyncHelper>();
            m_runningHelpers.Add(helper);
            ++m_cnt;
            return helper;
        }

        /// <summary>
        /// Removing before the check matters: otherwise the finished helper would still be counted
        /// and the callback would never fire.
        /// </summary>
        private void OnComplete(AsyncHelper _helper)
        {
            m_runningHelpers.Remove(_helper);
            var go = _helper.gameObject;
            UnityEngine.Object.Destroy(go);

            CheckIsComplete();
        }

        private void CheckIsComplete()
        {
            if (m_runningHelpers.Count == 0)
            {
                // Runs every time the count reaches zero, so a later load after completion fires
                // the callback again.
                if (m_onComplete != null)
                {
                    m_onComplete();
                }
            }
        }        
    }
}
