/// <summary>
/// Holds the outcome of inserting a score into a ranking: a category code, the score, the new and
/// old positions, and the name of the player beaten. Its only constructor is private, so instances
/// come from inside the class. IsAccepted reads the category code, and Description formats every
/// field into one line.
/// </summary>
public class ScoreInsertionParams
{
    /// <summary>
    /// The numeric order matters, because IsAccepted treats every value above TooLow as an accepted
    /// insertion.
    /// </summary>
    public enum category
	{
        InvalidCategory         = -1,
        TooLow                  = 0,
		AddedInListBottom		= 1,
		BeatOwnScore			= 2,
		BeatAnotherPlayersScore	= 3,
		BeatOwnFirstScore       = 4,
        BeatAnotherPlayersFirstScore = 5,
        BeatSecondPlace         = 6,
		BeatThirdPlace			= 7,
	}

    /// <summary>
    /// Stored as an int and cast back to category when read, so it can hold values the enum does
    /// not name.
    /// </summary>
    private int result;     // => category
    private int scoreValue;
    private int newEntryPosition;       // new position
    private int bestOldPosition;        // old position
    private string playerBeaten;

    private ScoreInsertionParams(int ins_result, int score, int newPos, int oldBest, string beatenPlayer)
    {
        this.result = ins_result;
        this.scoreValue = score;
        this.newEntryPosition = newPos;
        this.bestOldPosition = oldBest;
        this.playerBeaten = beatenPlayer;
    }

    public bool IsAccepted()
    {
        // AddedInListBottom (1) and higher are accepted; TooLow (0) and InvalidCategory (-1) are
        // not.
        return result > (int)ScoreInsertionParams.category.TooLow;
    }

    private string GetResultString()
    {
        string resStr = string.Empty;
        ScoreInsertionParams.category cat = (ScoreInsertionParams.category)result;
        // An int with no matching case leaves the string empty.
        switch(cat)
        {
        case ScoreInsertionParams.category.InvalidCategory:
            resStr = "invalid_category";
            break;

        case ScoreInsertionParams.category.TooLow:
            resStr = "too_low";
            break;

        case ScoreInsertionParams.category.AddedInListBottom:
            resStr = "added_in_bottom";
            break;

        case ScoreInsertionParams.category.BeatOwnScore:
            resStr = "beat_own_score";
            break;

        case ScoreInsertionParams.category.BeatAnotherPlayersScore:
            resStr = "beat_other_player_score";
            break;

        case ScoreInsertionParams.category.BeatAnotherPlayersFirstScore:
            resStr = "beat_other_player_first_score";
            break;

        case ScoreInsertionParams.category.BeatOwnFirstScore:
            resStr = "beat_own_first_score";
            break;

        // Second place and third place produce the same text, so Description cannot tell them
        // apart.
        case ScoreInsertionParams.category.BeatSecondPlace:
            resStr = "almost_beat_best";
            break;

        case ScoreInsertionParams.category.BeatThirdPlace:
            resStr = "almost_beat_best";
            break;
        }
        return resStr;
    }

    public string Description()
    {
        // A null beaten-player name formats as empty text.
        return string.Format("result={0} score={1} newPos={2} oldBest={3} playerBeaten={4}", GetResultString(), scoreValue, newEntryPosition, bestOldPosition, playerBeaten);
    }
}
