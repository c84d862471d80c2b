/*
 * Registers an action pack and a use count for a client on the IActionPackPullService found
 * through ServicesByType, then finishes at once. The service is looked up on each execution, not
 * at construction.
 */
using ValleRia.Actions;
using ValleRia.Application;

namespace ZENLALIA.Flow
{
    public class SetActionPack : AbstractAction
    {
        private string m_client;
        private IActionPack m_actionPack;
        private int m_uses;
        

        public SetActionPack(string _client, IActionPack _actionPack, int _uses)
        {
            m_client = _client;
            m_actionPack = _actionPack;
            m_uses = _uses;
        }

        protected override void ExecuteNow()
        {
            ServicesByType.GetService<IActionPackPullService>().AddPack(m_client, m_actionPack, m_uses);
            Finish();
        }
    }
}
