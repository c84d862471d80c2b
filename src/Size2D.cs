/// <summary>
/// Holds a width and a height as a small value type.
/// </summary>
public struct Size2D
{
    public float width;
    public float height;

    public Size2D(float width_, float height_) { width = width_; height = height_; }
}
