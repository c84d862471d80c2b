/*
 * Contract exposing an AbstractConnectionMode.Mode value through a read-only property.
 */
namespace Brimenex.ConnectionMode
{
	public interface IConnectionModeProvider
	{
		AbstractConnectionMode.Mode ConnectionMode { get; }
	}
}
