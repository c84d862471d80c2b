/// <summary>
/// Minigame parameters that only pass the fixed identifier "ScrollingSilhouettes" to the
/// MinigameParams base constructor.
/// </summary>
public class ScrollingSilhouettesGameParams : MinigameParams
{
	public ScrollingSilhouettesGameParams() : base("ScrollingSilhouettes"){}
}
