namespace Brimenex.Authentication
{
	/// <summary>
	/// Exposes getters only; no member here lets callers change method, UUID or meta.
	/// </summary>
	public interface IReadonlyAuthMethodInfo
	{
		/**
		 * The login method type.
		 */
		string Method { get; }

		/**
		 * The login method uuid.
		 */
		string UUID { get; }

		/**
		 * A serialized string containing the metadata of a login method.
		 */
		string Meta { get; }
	}
}
