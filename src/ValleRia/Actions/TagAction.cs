/*
 * Decorator that gives a wrapped action a name; IsTagAction is true only for a TagAction whose
 * name equals the given name exactly.
 */
using System;

namespace ValleRia.Actions
{
  public class TagAction : AbstractActionDecorator
  {
    public string Name { get { return m_name; } }
    
    public TagAction(string _name, IAction _action)
      : base(_action) {
      m_name = _name;
    }

    public override string ToString() {
      return String.Format("[TagAction Name={0}]", Name);
    }

    public static bool IsTagAction(IAction _action, string _tagName) {
      return _action is TagAction && (_action as TagAction).Name == _tagName;
    }

    private string m_name;
  }
}
