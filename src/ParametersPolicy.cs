/// <summary>
/// One way of building a level's parameters from a ParametersManager's settings.
/// </summary>
public abstract class ParametersPolicy
{
	protected ParametersManager manager;

	protected ParametersPolicy(ParametersManager _manager)
	{
		manager = _manager;
	}

	public abstract LevelParams Execute();
}
