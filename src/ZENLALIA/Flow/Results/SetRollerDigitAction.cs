using ValleRia.Actions;
using ValleRia.Tick;

namespace ZENLALIA.Flow.Results
{
  /// <summary>
  /// This action sets the digit of the score roller.
  /// </summary>
  public class SetRollerDigitAction : AbstractAction
  {
    private RollerPanel m_roller;
    private int m_digit;
    private string m_symbol;

    public SetRollerDigitAction(RollerPanel _roller, int _digit, string _symbol)
    {
      m_roller = _roller;
      m_digit = _digit;
      m_symbol = _symbol;
    }

    /// <summary>
    /// The digit and symbol go straight to the roller, and the action finishes at once.
    /// </summary>
    protected override void ExecuteNow()
    {
      m_roller.SetDigit(m_digit, m_symbol);
      Finish();
    }
  }
}
