/*
 * Immutable holder for an authentication method, a UUID and a meta string; ToString prints all
 * three, and the constructor stores each value as given, without null checks.
 */
namespace Brimenex.Commands
{
	///<summary>
	/// Authentication contructor params.
	///</summary>
	public class AuthParams : AbstractCommandParams
	{
		public readonly string AuthMethod;
		public readonly string UUID;
		public readonly string MetaString;
	
		public AuthParams(string _authMethod, string _uuid, string _metaString)
		{
			AuthMethod = _authMethod;
			UUID = _uuid;
			MetaString = _metaString;
		}

		public override string ToString()
		{
			return string.Format("[AuthParams AuthMethod={0}, UUID={1}, Meta={2}]", AuthMethod, UUID, MetaString);
		}
	
	}
}
