/*
 * Builds reusable predicates over a key and a storage, for use with StoragePredicateHelper. Each
 * comparison predicate first checks that the key exists, so a missing key yields false instead of
 * being compared as a default value. Only then does it read the value as T and compare it using
 * CompareTo. The flag predicates are int equality checks against 1 and 0.
 */
using System;
using ValleRia.PersistentStorage;

namespace ValleRia.PersistentStorage
{
    public static class StoragePredicateFactory
    {
        public static Func<string, IPersistentStorage, bool> ExistPredicate()
        {
            return (string key, IPersistentStorage storage) =>
            {
                // Compares the result of Exists with true, which gives the same answer as Exists
                // itself.
                bool d = true;
                return storage.Exists(key) == d;
            };
        }
        
        public static Func<string, IPersistentStorage, bool> NotExistPredicate()
        {
            return (string key, IPersistentStorage storage) =>
            {
                return !storage.Exists(key);
            };
        }
        
        public static Func<string, IPersistentStorage, bool> EqualPredicate<T>(T _value)
        where T : IComparable
        {
            return (string key, IPersistentStorage storage) =>
            {
                // The short-circuit order matters: Get runs only for keys that exist. Example:
                // with 5 stored as an int, EqualPredicate(5) is true and EqualPredicate(6) is
                // false.
                return ExistPredicate()(key, storage) &&
                    storage.Get<T>(key).CompareTo(_value) == 0;
            };
        }
        
        public static Func<string, IPersistentStorage, bool> HigherThanPredicate<T>(T _value)
        where T : IComparable
        {
            // Example: with 5 stored, HigherThanPredicate(3) is true and HigherThanPredicate(5) is
            // false; EqualOrHigherThanPredicate(5) is the form that includes 5.
            return (string key, IPersistentStorage storage) =>
            {
                return ExistPredicate()(key, storage) &&
                    storage.Get<T>(key).CompareTo(_value) > 0;
            };
        }
        
        public static Func<string, IPersistentStorage, bool> LowerThanPredicate<T>(T _value)
        where T : IComparable
        {
            return (string key, IPersistentStorage storage) =>
            {
                return ExistPredicate()(key, storage) &&
                    storage.Get<T>(key).CompareTo(_value) < 0;
            };
        }
        
        public static Func<string, IPersistentStorage, bool> EqualOrHigherThanPredicate<T>(T _value)
        where T : IComparable
        {
            return (string key, IPersistentStorage storage) =>
            {
                return ExistPredicate()(key, storage) &&
                    storage.Get<T>(key).CompareTo(_value) >= 0;
            };
        }
        
        public static Func<string, IPersistentStorage, bool> EqualOrLowerThanPredicate<T>(T _value)
        where T : IComparable
        {
            return (string key, IPersistentStorage storage) =>
            {
                return ExistPredicate()(key, storage) &&
                    storage.Get<T>(key).CompareTo(_value) <= 0;
            };
        }

        public static Func<string, IPersistentStorage, bool> TrueFlagPredicate()
        {
            // The literal 1 makes T int, matching the int 1 written by UpdateFlag.
            return EqualPredicate(1);
        }

        public static Func<string, IPersistentStorage, bool> FalseFlagPredicate()
        {
            return EqualPredicate(0);
        }
    }
}
