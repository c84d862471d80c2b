/// <summary>
/// The colour wheel's parameters: the wheel of the current level (OriginalColorSequence), from which
/// WheelOfColorsParametersPolicy builds the answers.
/// </summary>
public class WheelOfColorsParametersManager : ParametersManager
{
	public ColorSequence OriginalColorSequence { get; set; }

	public override void UpdatePolicy()
	{
		if (policy == null)
		{
			policy = new WheelOfColorsParametersPolicy(this);
		}
	}
}
