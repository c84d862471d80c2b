/*
 * Lists the three reasons a game can end: time up, no moves left, or a wrong insane answer.
 */
namespace ZENLALIA 
{
	public enum GameOverReason
	{
		TimeIsUp,
		MovesAreOver,
		InsaneWrongAnswer
	}
}
