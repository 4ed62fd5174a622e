/*
 * Loads the app settings and FTP user list at startup, replacing a null load result with a new
 * empty object, and saves both again when the application exits.
 */
using System.Windows;
using IISFtpManager.Helper;
using IISFtpManager.Model;

namespace IISFtpManager
{
  public partial class App
  {
    #region Methods

      private void App_OnStartup(object sender, StartupEventArgs e)
      {
        #region AppSettings
        StaticAppSettings.Settings        = StaticAppSettings.AppSettingsHelper.LoadSettings() ?? new Settings();
        StaticAppSettings.FtpUserList     = StaticAppSettings.UsersListHelper.LoadSettings() ?? new FtpUserList();
        #endregion
      }

      private void App_OnExit(object sender, ExitEventArgs e)
      {
        StaticAppSettings.SaveSettings();
        StaticAppSettings.SaveUserList();
      }
    #endregion
  }
}
