/*
 * Bundles a starting section name with four hook actions, each defaulting to a NullAction, so the
 * whole bundle can be passed around as an IActionPack.
 */
using ValleRia.Actions;

namespace ZENLALIA.Flow
{
    public class PanelActions : IActionPack
    {
        public string InitialSection;
        public IAction OnInit = new NullAction();
        public IAction OnReady  = new NullAction();
        public IAction OnClosing   = new NullAction();
        public IAction OnClosed = new NullAction();

        public PanelActions()
        {
        }
    }
}
