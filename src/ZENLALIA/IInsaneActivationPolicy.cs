/*
 * A single yes/no check on whether play should switch into insane mode.
 */
namespace ZENLALIA 
{
	public interface IInsaneActivationPolicy
	{
		bool ShouldGoToInsaneMode();
	}
}
