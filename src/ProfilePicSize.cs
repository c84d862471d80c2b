/// <summary>
/// Two profile picture sizes, Normal and Large; Normal is the default.
/// </summary>
public enum ProfilePicSize
{
    Normal,
    Large
}
