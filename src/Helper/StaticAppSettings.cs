/*
 * Holds application-wide state as static members: the loaded Settings, the loaded FtpUserList, and
 * the helpers that read and write them as files. Settings should be loaded before LoadUsersList
 * runs, because UsersListHelper takes the list path from Settings. The loaded list is pushed into
 * the main view model so its bindings show it, and saving the list is skipped while read-only mode
 * is on.
 */
using System;
using System.Configuration;
using System.IO;
using System.Windows;
using SerializeHelper;
using SerializeHelper.Model;
using SquirrelReleaseHelperStandard;

namespace IISFtpManager.Helper
{
    public static class StaticAppSettings
    {
        public static string AppName => "IISFtpManager";
        /// <summary>
        /// The application name below a vendor folder inside the user's roaming application data
        /// folder; this is the default location of both settings files.
        /// </summary>
        public static string AppSettingsFolder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ExampleVendor", AppName);

        /// <summary>
        ///     Static Locator -  Anstatt alle statischen Klassen in jeder ViewModel zu injizieren.
        /// </summary>
        private static readonly ViewModel.ViewModelLocator Locator = new ViewModel.ViewModelLocator();

        public static Model.Settings Settings { get; set; }
        public static AppSettingsHelper<Model.FtpUserList> UsersListHelper
        {
            get
            {
                // A new helper is built on each access, so a changed path applies to the next load
                // or save; without a path the list is FtpUsers.config in the settings folder.
                if (Settings?.SystemSettings?.FtpUserListPath == null)
                    return new AppSettingsHelper<Model.FtpUserList>(AppSettingsFolder, SettingsFileType.Xml,"FtpUsers.config");
                
                return new AppSettingsHelper<Model.FtpUserList>(
                    directory: Path.GetDirectoryName(Settings.SystemSettings.FtpUserListPath),
                    type: SettingsFileType.Xml, fileName: Path.GetFileName(Settings.SystemSettings.FtpUserListPath));
            }
        }

        public static Model.FtpUserList FtpUserList { get; set; }


        /// <summary>
        /// Zur Helfen von Funktionen, welche ohne DI arbeiten müssen, da sie z. B. für Tasks verwendet werden. Sie kann für DI natürlich auch verwendet werden.
        /// </summary>
        public static AppSettingsHelper<Model.Settings> AppSettingsHelper { get; } = new AppSettingsHelper<Model.Settings>(AppSettingsFolder);

        public static string UpdateServerAdress =>
            (ConfigurationManager.GetSection("customAppSettingsGroup/customAppSettings") as System.Collections.Specialized.NameValueCollection)?.Get("UpdateServerAdress");

        public static SquirrelUpdateHelper SquirrelUpdateHelper { get; } = new SquirrelUpdateHelper(UpdateServerAdress);
        /// <summary>
        ///     Speichert alle Einstellungen.
        /// </summary>
        public static void SaveSettings()
        {
            Helper.StaticAppSettings.AppSettingsHelper.SaveSettings(Settings);
        }


        public static void SaveUserList()
        {
            // Settings must be set before this runs; a new Settings starts read-only, so nothing
            // is written until ReadOnlyModus is set to false.
            if (Settings.ReadOnlyModus == false)
            {
                UsersListHelper.SaveSettings(FtpUserList);
            }
        }
        
        public static void LoadUsersList()
        {
            // A null from the loader becomes an empty list, so FtpUserList is never null after
            // this line.
            FtpUserList = UsersListHelper.LoadSettings() ?? new Model.FtpUserList();

            if (Locator.Main != null)
            {
                Locator.Main.FtpUsers = FtpUserList.FtpUsers;
            }
        }
    }
}
