/*
 * Contract for a named resource with a method that compares its name with another resource's.
 */
namespace Brimenex.Resources
{
	public interface IResource
	{
		string Name { get; }
		bool HasSameNameAs(IResource _resource);
	}
}
