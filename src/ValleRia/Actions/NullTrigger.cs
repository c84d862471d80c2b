/*
 * Trigger that is always ready, so a wrapped action starts on its first check.
 */
namespace ValleRia.Actions
{
  public class NullTrigger : ITrigger
  {
    public bool IsReady() {
      return true;
    }
  }
}
