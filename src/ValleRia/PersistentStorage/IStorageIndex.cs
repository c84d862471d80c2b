/*
 * Declares a key index that pairs each stored key with a type name string.
 */
namespace ValleRia.PersistentStorage
{
	public interface IStorageIndex
	{
		void Add(string _key, string _type);
		bool Remove(string _key);
		void Clear();
		bool Exists(string _key);
		/// <summary>
		/// GetType(string) is an overload, so object.GetType() stays reachable on implementations.
		/// </summary>
		string GetType(string _key);
		System.Collections.Generic.IEnumerable<string> AllKeys { get; }
	}
}
