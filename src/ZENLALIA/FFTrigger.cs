/*
 * Names the two inputs, hardware back button or tap, behind an FF trigger.
 */
namespace ZENLALIA 
{
	public enum FFTrigger
	{
		HardwareBackButton,
		Tap
	}
}
