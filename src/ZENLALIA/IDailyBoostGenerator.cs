using UnityEngine;

namespace ZENLALIA 
{
	//use this when choosing dailyboost/personalized timeline generator is a hassle
	public interface IDailyBoostGeneratorFactory
	{
		IDailyBoostGenerator CreateGenerator();
	}


	public interface IDailyBoostGenerator : IMinigameListGenerator
	{
		bool IsPersonalized { get; } //for analytics when finished
	}
}
