/*
 * When executed, checks persistent storage and hands off to either the success or the failure
 * action of the base class. With the constructor that takes no match value, it succeeds if the
 * entry exists. With a match value, it succeeds only if the value stored under the entry equals
 * that value.
 */
using ValleRia.PersistentStorage;

namespace ValleRia.Actions
{
  public class StorageBasedDualAction<T> : AbstractDualResultAction where T : class
  {
    public enum RetrieveType
    {
      Exists,
      MatchValue
    }

    public StorageBasedDualAction(IPersistentStorage _storage, string _entryID, IAction _successAction, IAction _failureAction)
      : base(_successAction, _failureAction) {
      m_storage = _storage;
      m_entryID = _entryID;

      m_retrieveType = RetrieveType.Exists;
    }

    public StorageBasedDualAction(IPersistentStorage _storage, string _entryID, T _matchValue, IAction _successAction, IAction _failureAction)
      : base(_successAction, _failureAction) {
      m_storage = _storage;
      m_entryID = _entryID;

      m_retrieveType = RetrieveType.MatchValue;
      m_matchValue = _matchValue;
    }

    protected override void ExecuteNow() {
      if (Match()) {
        HandleSuccess();
      } else {
        HandleFailure();
      }
    }

    private bool Match() {
      switch (m_retrieveType) {
        case RetrieveType.Exists:
          return m_storage.Exists(m_entryID);
        // If Get returns null, this matches only when the match value is also null.
        default:
          // Value comparison through Equals; an equal but separate
          // instance counts as a match.
          return object.Equals(m_storage.Get<T>(m_entryID), m_matchValue);
      }
    }

    IPersistentStorage m_storage;
    RetrieveType m_retrieveType;
    string m_entryID;
    T m_matchValue;
  }
}
