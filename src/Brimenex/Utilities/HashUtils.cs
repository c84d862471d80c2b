namespace Brimenex.Utilities
{
	/// <summary>
	/// Hashing settings of the game's files.
	/// </summary>
	public static class HashUtils
	{
		public enum HashType
		{
			SHA256,
		}
	}
}
