using System.Collections.Generic;

/// <summary>
/// Per-round settings for the colour-wheel game; the index fields point into the sequences below.
/// </summary>
public class WheelOfColorsLevelParams : LevelParams
{
    public int rightIndex;
    public List<int> wrongIndices;

    public ColorSequence originalColorSequence;     // The original correct sequence, starting from one as the first element.
    public ColorSequence correct;                   // The correct sequence of colors still shown clockwise from the top
    public List<ColorSequence> wrong;               // A list of wrong sequences
    public bool isWheelRotating;
    public float wheelRotationSpeed;
    public int wheelRotationDirection;
    public float difficulty;

    public WheelOfColorsLevelParams()
    { }
}
