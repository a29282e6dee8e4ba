/*
 * Shows a borderless, fixed-size window centered on the screen, filled by a single label. Setting
 * Mess replaces the label's text, which is shown centered in a large font.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LegendStlV9
{
  class SplashScreen : Form
  {
    private Label label = new Label();

    public SplashScreen()
    {
      FormBorderStyle = FormBorderStyle.None;
      StartPosition = FormStartPosition.CenterScreen;
      ClientSize = new Size(300, 80);
      label.Dock = DockStyle.Fill;
      label.TextAlign = ContentAlignment.MiddleCenter;
      label.Font = new Font("MS Gothic", 20);
      Controls.Add(label);
    }

    public string Mess
    {
      set
      {
        label.Text = value;
      }
    }
  }
}
