/*
 * Answers whether a minigame, given by its string ID, is available and why, and names the current
 * energy source.
 */
namespace ZENLALIA{
	public interface IGameAvailabilityHelper
	{
		MinigameAvailabilityReason GetMinigameAvailabilityReason(string _minigame);
		MinigameAvailability GetMinigameAvailability(string _minigame);
		EnergySource CurrentEnergySource { get; }
	}


}
