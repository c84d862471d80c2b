/*
 * Builds a DeltaDNAAnalyticsMgr and, except on Android, starts it and then runs the optional
 * _onInit action. On Android the caller gets a manager that has not started and must call Init
 * itself.
 */
using ValleRia.Actions;
using ValleRia.Core;

namespace ValleRia.Analytics.Content
{
    public class DeltaDNAAnalyticsMgrFactory
    {
        public DeltaDNAAnalyticsMgr Create(DeltaDNAConfig _config, IAction _onInit = null)
        {
            var manager = new DeltaDNAAnalyticsMgr(_config);
            if (ShouldInitialize)
            {
                manager.Init();
                if (_onInit != null)
                    _onInit.Execute();
            }
            return manager;
        }

        private bool ShouldInitialize
        {
            get { return SW.PlatformIsAndroid == false; }
        }
    }
}
