using System.Collections.Generic;

/// <summary>
/// Per-round settings for the colour-wheel game; the index fields point into the sequences below.
/// </summary>
public partial class WheelOfColorsLevelParams : LevelParams
{
    public int rightIndex;
    public List<int> wrongIndices;

    public ColorSequence correct;                   // The correct sequence of colors still shown clockwise from the top
    public List<ColorSequence> wrong;               // A list of wrong sequences
    public float difficulty;

    public WheelOfColorsLevelParams()
    { }
}
