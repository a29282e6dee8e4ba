/*
 * Assigning mess shows the text in a message box titled LegendStlV9, and nothing is stored.
 */
using System.Windows.Forms;

namespace LegendStlV9
{
  class MessageShow
  {
    public string mess
    {
      set
      {
        MessageBox.Show(value, "LegendStlV9");
      }
    }
  }
}
