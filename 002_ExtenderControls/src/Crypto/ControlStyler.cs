using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Crypto {
  /// <summary>
  /// Gives styled controls the colours of the display mode in AppHost.Preferences: Normal keeps
  /// a control's own colours, Black is white on black, Blind is black on yellow.
  /// </summary>
  public class ControlStyler : Component {
    public ControlStyler(IContainer container) {
      container.Add(this);
    }

    public void SetStyled(Control control, bool styled) {
      if (!styled) {
        return;
      }
      switch (AppHost.Preferences.Mode) {
        case 1 :
          control.BackColor = Color.Black;
          control.ForeColor = Color.White;
          break;
        case 2 :
          control.BackColor = Color.Yellow;
          control.ForeColor = Color.Black;
          break;
      }
    }
  }
}
