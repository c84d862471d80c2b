/*
 * Wraps another serializer and caches its output for each ISerializable object, so later requests
 * for the same object reuse the first string, while SerializationData calls go straight to the
 * wrapped serializer without caching.
 */
using System.Collections.Generic;


namespace ValleRia.Serialization {
  public class MemoizedSerializer : ISerializer {
    private Dictionary<ISerializable , string> m_serialized;
    private ISerializer m_decoratedSerializer;

    public MemoizedSerializer(ISerializer _serializer) {
      m_decoratedSerializer = _serializer;
      m_serialized = new Dictionary<ISerializable, string>();
    }
    public string Serialize(ISerializable _toBeSerialized) {
      // Entries are keyed by the object's own equality and hash, and this class never removes
      // them.
      if(!m_serialized.ContainsKey(_toBeSerialized)) {
        m_serialized[_toBeSerialized] = m_decoratedSerializer.Serialize(_toBeSerialized);
      }
      return m_serialized[_toBeSerialized];
    }
    public string Serialize(SerializationData _toBeSerialized) {
      return m_decoratedSerializer.Serialize(_toBeSerialized);
    }
  }
}
