/// <summary>
/// item categories tag
/// </summary>
public class ItemCategoryTag : AbstractItemTag {

    public ItemCategoryTag(string tag_name) : base(tag_name)
    {
        // Every category tag is marked abstract, whatever name the constructor receives.
        _isAbstract = true;
    }

    public override string TagType()
    {
        return "ItemCategory";
    }
}
