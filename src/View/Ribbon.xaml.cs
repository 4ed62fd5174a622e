/*
 * Code-behind for the ribbon control, which only loads its XAML.
 */
using System.Windows.Controls;

namespace IISFtpManager.View
{
  public partial class Ribbon
  {
    public Ribbon()
    {
      this.InitializeComponent();
    }
  }
}
