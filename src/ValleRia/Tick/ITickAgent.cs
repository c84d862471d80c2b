/*
 * Manages tick listeners, either kept or added once, and starts or stops ticking.
 */
namespace ValleRia.Tick
{
	public interface ITickAgent
	{
		void AddListener(ITickListener _listener);
		void AddListenerOnce(ITickListener _listener);
		void RemoveListener(ITickListener _listener);
		bool HasListener(ITickListener _listener);
		void Start();
		void Stop();
	}
}
