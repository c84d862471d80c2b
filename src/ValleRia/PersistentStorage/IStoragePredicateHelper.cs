/*
 * Adds to read-only storage a predicate check on a key, and Update overloads that write int,
 * float, uint, long or string values.
 */
namespace ValleRia.PersistentStorage
{
	public interface IStoragePredicateHelper : IReadOnlyPersistentStorage
	{
		bool CheckEntry(string _key, System.Func<string, IPersistentStorage, bool> _predicate);
		void UpdateFlag(string _key);
		void Update(string _key, int _val);
		void Update(string _key, float _val);
		void Update(string _key, uint _val);
		void Update(string _key, long _val);
		void Update(string _key, string _val);
	}
}
