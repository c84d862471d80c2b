/// <summary>
/// Two picture size choices, Normal and Large, with Normal as default.
/// </summary>
public enum PicSize
{
    Normal,
    Large
}
