/*
 * View model exposing one Settings object; when Initialize is given null, it substitutes a new
 * Settings, which is read-only by default.
 */
namespace IISFtpManager.ViewModel
{
    public class SettingsViewModel : GalaSoft.MvvmLight.ViewModelBase
    {
        public IISFtpManager.Model.Settings Settings { get; set; }

        public void Initialize(IISFtpManager.Model.Settings settings)
        {
            Settings = settings ?? new IISFtpManager.Model.Settings();
        }
    }
}
