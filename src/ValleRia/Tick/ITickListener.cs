/*
 * Receives a tick with a float time delta.
 */
namespace ValleRia.Tick
{
	public interface ITickListener
	{
		void Tick( float _dt );
	}
}
