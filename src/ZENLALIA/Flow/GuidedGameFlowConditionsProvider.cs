/*
 * Holds fixed game-count thresholds for tutorials and prompts, plus a helper that reads an integer
 * runtime variable from the shared environment manager.
 */
namespace ZENLALIA.Flow
{public class GuidedGameFlowConditionProvider
{
public GuidedGameFlowConditionProvider()
{
}

public int MinGamesForProfileTutorial { get { return 7; } }
public int MinGamesForLuckySpinPrompt { get { return 6; } }
public int MinGamesForStatsTutorial { get { return 7; } }
public int MinGamesForSurveyPrompt { get { return 20; } }

private int GetInt(string _id, int _fallback)
{
// The fallback goes in as text, and whatever GetVar returns is parsed with Convert.ToInt32.
return System.Convert.ToInt32(Mgr.GetVar(_id, _fallback.ToString()));
}

private Brimenex.State.RuntimeEnvMgr Mgr { get { return Brimenex.Core.Luminus.Instance.RuntimeEnvMgr; } }
}
}
