using ZENLALIA.Wrappers;
using System.Collections.Generic;

/// <summary>
/// Extends the generic parameters with color sequence specific data
/// </summary>
public partial class WheelOfColorsLevelParams : LevelParams
{
    /// <summary>
    /// Sets a whole round at once: the answer indices, the correct and wrong sequences and the
    /// wheel's own settings.
    /// </summary>
    public WheelOfColorsLevelParams(
        int rightIndex,
        List<int> wrongIndices,
        ColorSequence correct,
        List<ColorSequence> wrong,
        ColorSequence originalColorSequence,
        int sliceOffset,
        float wheelRotationSpeed,
        int wheelRotationDirection,
        bool isWheelRotating,
        bool lightsBursting,
        bool revealCorrect) : this()
    {
        this.rightIndex = rightIndex;
        this.wrongIndices = wrongIndices;
        this.correct = correct;
        this.wrong = wrong;
        this.originalColorSequence = originalColorSequence;
        this.sliceOffset = sliceOffset;
        this.wheelRotationSpeed = wheelRotationSpeed;
        this.wheelRotationDirection = wheelRotationDirection;
        this.isWheelRotating = isWheelRotating;
        this.lightBursting = lightsBursting;
    }

    /// <summary>
    /// Colours shown on the wheel itself; UpdateSlices indexes it per slice, so it needs at least
    /// as many entries as there are slice containers.
    /// </summary>
    public ColorSequence originalColorSequence;    
    public readonly int sliceOffset;
    public float wheelRotationSpeed;
    /// <summary>
    /// Multiplies the speed in Update, so a negative value turns the wheel the other way and zero
    /// holds it still.
    /// </summary>
    public int wheelRotationDirection;
    /// <summary>
    /// Copied into the scene's own flag only once the shutters have opened, so the wheel never
    /// spins while they are closed.
    /// </summary>
    public bool isWheelRotating;
    public readonly bool lightBursting;
}
