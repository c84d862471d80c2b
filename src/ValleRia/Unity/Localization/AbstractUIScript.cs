using ValleRia.Localization;
using UnityEngine;

namespace ValleRia.Unity.Localization
{
    [ExecuteInEditMode]
    public abstract class AbstractUIScript : MonoBehaviour, ILangUpdateListener
    {        
        private bool m_initialized = false;

        private void Start()
        {
            if (!AppIsPlaying)
            {
                return;
            }

            m_initialized = true;
            OnActivate();
            Execute();
        }

        private void OnEnable()
        {
            if (!AppIsPlaying)
            {
                return;
            }

            if (m_initialized)
            {
                OnActivate();
                Execute();
            }
        }

        private void OnDisable()
        {            
            OnDeactivate();
        }

        public void OnLangUpdate()
        {
            Execute();
        }

        private void OnActivate()
        {
            if (ShouldAutoUpdate)
            {
                UIMediator.Register(this);
            }
        }

        private void OnDeactivate()
        {
            UIMediator.Unregister(this);
        }

        protected bool AppIsPlaying
        {
            get
            {
#if UNITY_EDITOR
                return UnityEngine.Application.isPlaying;
#else
                return true;
#endif
            }
        }


        protected abstract bool ShouldAutoUpdate { get; }
        protected abstract void Execute();
    }
}
