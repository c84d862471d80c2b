/// <summary>
/// Whether one tooltip or several may be shown at a time.
/// </summary>
public enum TooltipPolicy
{
    AllowOne,
    AllowMany
}
