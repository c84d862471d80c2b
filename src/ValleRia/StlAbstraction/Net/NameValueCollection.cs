using System.Collections;
using System.Collections.Generic;
using System.Linq;

using ValleRia.Collections;

namespace ValleRia.StlAbstraction.Net
{
  /// <summary>
  /// Represents a collection of name/value pairs that are associated with a web request or response.
  /// </summary>
  public class NameValueCollection
  {
    #region Fields
    /// <summary>
    /// Holds the backing data for this header.
    /// </summary>
    private Dictionary<string, List<string>> m_Items;
    #endregion

    #region Constructors

    /// <summary>
    /// Initialize this collection.
    /// </summary>
    public NameValueCollection()
    {
      // Initialize the backing data.
      m_Items = new Dictionary<string, List<string>>();
    }
    #endregion

    #region Functions

    /// <summary>
    /// Add an entry to the collection of name/value pairs.
    /// </summary>
    /// <param name="_name">
    /// _name - The key.
    /// </param>
    /// <param name="_value">
    /// _value - The value to associate with the key.
    /// </param>
    public void Add(string _name, string _value)
    {
      // If this isn't an existing key.
      if (!m_Items.ContainsKey(_name))
      {
        // Add it.
        m_Items[_name] = new List<string>();
      }

      // Add the value against the key.
      m_Items[_name].Add(_value);
    }

    /// <summary>
    /// Add entries to the collection of name/value pairs.
    /// </summary>
    /// <param name="_name">
    /// _name - The key.
    /// </param>
    /// <param name="_values">
    /// _values - The values to associate with the key.
    /// </param>
    public void Add(string _name, IEnumerable<string> _values)
    {
      // If this isn't an existing key.
      if (!m_Items.ContainsKey(_name))
      {
        // Add it.
        m_Items[_name] = new List<string>();
      }

      // Add the value against the key.
      m_Items[_name].AddRange(_values);
    }
    #endregion

    #region Properties

    /// <summary>
    /// Read/write - Get or set the value(s), comma separated, of the specified key.
    /// </summary>
    public string this[string _name]
    {
      get
      {
        // Multiple values are joined with a bare comma, so "a" and "b" under one key read back as
        // "a,b". An unknown key throws KeyNotFoundException rather than returning null.
        return string.Join(",", m_Items[_name].ToArray());
      }
      // The setter appends rather than replaces: setting "x" and then "y" reads back as "x,y".
      // Keys use the default string comparer, so lookups are case-sensitive.
      set
      {
        // If this isn't an existing key.
        if (!m_Items.ContainsKey(_name))
        {
          // Add it.
          m_Items[_name] = new List<string>();
        }

        // Add the value against the key.
        m_Items[_name].Add(value);
      }
    }

    /// <summary>
    /// Read only - Gets all the keys in the collection.
    /// </summary>
    public string[] AllKeys
    {
      get
      {
        List<string> keys = new List<string>();

        foreach (string key in m_Items.Keys)
        {
          keys.Add(key);
        }

        // Returns a new array, so callers may add to the collection while walking it. The order
        // follows the dictionary and is not guaranteed.
        return keys.ToArray();
      }
    }
    #endregion

    /// <summary>
    /// Returns a copy of the backing data.
    /// </summary>
    public IDictionary<string, List<string>> ToDictionary()
    {
      // This is a shallow copy. The dictionary is new but the value lists are shared, so adding to
      // a returned list changes this collection.
      return new Dictionary<string, List<string>>(m_Items);
    }

    /// <summary>
    /// Returns a string representation of all names and their values.
    /// </summary>
    public string Dump()
    {
      // Each value list is dumped first, and then the resulting dictionary of name-to-string pairs
      // is dumped.
      return ToDictionary().ToDictionary(item => item.Key, item => item.Value.Dump()).Dump();
    }
  }
}
