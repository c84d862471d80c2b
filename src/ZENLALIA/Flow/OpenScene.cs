/*
 * Asks the given scene manager to go to the named scene, passing null as the second argument, and
 * finishes as soon as GoToScene returns.
 */
using ValleRia.Actions;
using ValleRia.Scenes;

namespace ZENLALIA.Flow
{
    public class OpenScene : AbstractAction
    {
        private string m_sceneName;
        private ISceneManager m_sceneManager;

        public OpenScene(string _sceneName, ISceneManager _sceneManager)
        {
            m_sceneName = _sceneName;
            m_sceneManager = _sceneManager;
        }

        protected override void ExecuteNow()
        {
            m_sceneManager.GoToScene(m_sceneName, null);
            Finish();
        }
    }
}
