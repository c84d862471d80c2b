namespace ValleRia.Events {

/// <summary>
/// A number roller whose listeners hear NumberRollingComplete when it reaches its target.
/// </summary>
public interface IBroadcastingNumberRoller : IEventDispatcher {
	void RollTo(double _val);
	void SetValueImmediately(double _val);
	void Stop();
}

}	// ValleRia.Events
