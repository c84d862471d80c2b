/*
 * Shows a number through a UILabel by storing it as text and parsing it back.
 */
using UnityEngine;
using ValleRia.Games;

public class UILabelNumericDisplay : INumericDisplay
{
  private UILabel m_label;

  public UILabelNumericDisplay( UILabel _label )
  {
    m_label = _label;
    Value = 0;
  }

  public double Value
  {
    get { return System.Convert.ToDouble( m_label.text ); }
    // Convert.ToInt32 rounds to even, so 2.5 shows "2" and 3.5 shows "4".
    set { m_label.text = System.Convert.ToInt32(value).ToString();  }
  }
}
