/// <summary>
/// This interface can be applied to a scene root game object (i.e. AbstractDoriAnimatedScene)
/// to enable disable scrolling via the <see cref="ScrollableSceneController"/>.
/// </summary>
public interface IScrollableScene
{
    /// <summary>
    /// Enables the scrolling.  Called from the <see cref="ScrollableSceneController"/> directly.
    /// </summary>
    void EnableScrolling();

    /// <summary>
    /// Disables the scrolling.  Called from the <see cref="ScrollableSceneController"/> directly.
    /// </summary>
    void DisableScrolling();
}
