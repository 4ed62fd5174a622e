/*
 * Code-behind for the settings dialog: its OK and Close buttons end the modal dialog with
 * DialogResult true and false.
 */
using System.Windows;

namespace IISFtpManager.View
{
  public partial class Settings
  {
    public Settings()
    {
      this.InitializeComponent();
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
