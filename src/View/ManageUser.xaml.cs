/*
 * Code-behind for the user dialog: it focuses the name field on open, and Close ends it with
 * DialogResult false, OK with true.
 */
using System.Windows;

namespace IISFtpManager.View
{
  public partial class ManageUser
  {
    public ManageUser()
    {
      this.InitializeComponent();
      this.NameTextBox.Focus();
    }

    private void CloseButton_Click(object sender, RoutedEventArgs e)
    {
      DialogResult = false;
      Close();
    }

    private void OkButton_Click(object sender, RoutedEventArgs e)
    {
      DialogResult = true;
      Close();
    }
  }
}
