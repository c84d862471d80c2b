namespace Brimenex.State
{
	/// <summary>
	/// The user state as a readable and writable collection of user resources.
	/// </summary>
	public interface IUserStateMgr : IUserStateProvider, IUserStateSetter, IResourceCollection
	{
	}
}
