/*
 * Declares an OnUpdate hook that takes no arguments.
 */
namespace ValleRia.Tick
{
	public interface IUnityTickAgent
	{
		void OnUpdate();
	}
}
