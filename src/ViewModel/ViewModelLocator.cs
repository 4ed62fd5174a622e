/*
 * Registers the four view models with the default SimpleIoc container and exposes each through a
 * property that views can bind to. The constructor must run before any property is read;
 * StaticAppSettings builds one during its type initialization, so its Main lookup finds a
 * registration.
 */
namespace IISFtpManager.ViewModel
{
    public class ViewModelLocator
    {

        public ViewModelLocator()
        {
            // Registering only adds the type: SimpleIoc creates the instance on the first
            // GetInstance and returns that same instance afterwards, so every locator hands out
            // shared view models.
            GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.Register<MainViewModel>();
            GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.Register<RibbonViewModel>();
            GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.Register<ManageUserViewModel>();
            GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.Register<SettingsViewModel>();
        }

        /// <summary>
        ///     Gets the MainViewModel.
        /// </summary>
        /// <value>The main.</value>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic",
            Justification = "This non-static member is needed for data binding purposes.")]
        public MainViewModel Main => GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<MainViewModel>();
        
        /// <summary>
        /// Each read resolves through the container again instead of caching the instance in this
        /// object.
        /// </summary>
        public RibbonViewModel Ribbon => GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<RibbonViewModel>();

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic",
            Justification = "This non-static member is needed for data binding purposes.")]
        public ManageUserViewModel ManageUser =>
            GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<ManageUserViewModel>();

        /// <summary>
        ///     Gets the Settings.
        /// </summary>
        /// <value>The settings.</value>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic",
            Justification = "This non-static member is needed for data binding purposes.")]
        public SettingsViewModel Settings =>
            GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<SettingsViewModel>();
        
        /// <summary>
        ///     Cleans up.
        /// </summary>
        public static void Cleanup()
        {
        }
    }
}
