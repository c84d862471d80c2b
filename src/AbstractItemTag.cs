/// <summary>
/// A named tag of the picture-item catalogue: an item tag or an item category.
/// </summary>
public abstract class AbstractItemTag
{
	public readonly string name;

	/// <summary>
	/// True for tags that only group other items (categories).
	/// </summary>
	protected bool _isAbstract;

	protected AbstractItemTag(string _name)
	{
		name = _name;
	}

	public virtual string TagType()
	{
		return "AbstractItemTag";
	}

	public override string ToString()
	{
		return name;
	}
}
