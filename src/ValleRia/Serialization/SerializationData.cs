using System;
using System.Collections;
using System.Collections.Generic;


namespace ValleRia.Serialization {

  /// <summary>
  /// Data wrapper used for serialization.
  /// Pre validation of object is done here to single the invalid data
  /// </summary>
  public sealed class SerializationData {

    private object m_data;

    public SerializationData(object _data) {
      // Validation runs before storing, so an invalid object is never wrapped.
      Validate(_data);
      m_data = _data;
    }

    public object Data {
      get {
        return m_data;
      }
    }

    /// <summary>
    /// Performs validating serialization data.
    /// For data objects blacklist/whitelist verification paradigm is used
    /// dependent on the object type.
    /// 
    /// String, numbers and booleans are whitelisted.
    /// Enumerables are passed down recursively for validation
    /// </summary>
    /// <param name="_data"></param>
    private void Validate(object _data) {
      // Null is accepted at any depth, including values inside dictionaries and lists.
      if(_data == null) {
        return;
      }

      // Checked before IList, so a type implementing both is validated as a dictionary.
      if(_data is IDictionary) {
        IDictionary dict = _data as IDictionary;
        foreach(DictionaryEntry pair in dict) {
          ValidateKey(pair.Key);
          Validate(pair.Value);
        }
      }
      else if(_data is IList) {
        IList list = _data as IList;
        foreach(object value in list) {
          Validate(value);
        }
      }
      else if(!(_data is ISerializable) && !IsValidKeyType(_data)) {
        // Strings, numbers, bools and ISerializable objects are the only leaf values allowed.
        throw new ArgumentException("["+_data.ToString() +"] cannot be implicitly serialized");
      }
    }

    /// <summary>
    /// Char and enum values are not in this list and are rejected.
    /// </summary>
    private bool IsValidKeyType(object _data) {
      return _data is string
      || _data is float || _data is double
      || _data is int || _data is uint || _data is long
      || _data is sbyte || _data is byte || _data is short || _data is ushort
      || _data is ulong || _data is decimal || _data is bool;
    }

    private void ValidateKey(object _data) {
      // Keys must be primitive-like; ISerializable objects are not allowed as keys.
      if(!IsValidKeyType(_data)) {
        throw new ArgumentException("[" + _data.ToString() + "] cannot be used as key");
      }
    }
  }
}
