/// <summary>
/// How the custom session panel was closed.
/// </summary>
public enum CustomSessionSetupResultType
{
    Play,
    Cancel
}
