/*
 * A named scene that both receives and dispatches events, with Ready, Enable, Disable and Cleanup
 * hooks.
 */
using ValleRia.Events;

namespace ValleRia.Scenes
{
	public interface IScene
		: IEventReceiver, IEventDispatcher
	{
		string Name { get; }

		void Ready();
		void Enable();
		void Disable();
		void Cleanup();
	}
}
