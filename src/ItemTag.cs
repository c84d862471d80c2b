/// <summary>
/// item tag
/// </summary>
public class ItemTag : AbstractItemTag {

    public ItemTag(string tag_name) : base(tag_name)
    {

    }

    /// <summary>
    /// This does not override TagType, so a call through AbstractItemTag skips it.
    /// </summary>
    public string TagType()
    {
        return "ItemTag";
    }
}
