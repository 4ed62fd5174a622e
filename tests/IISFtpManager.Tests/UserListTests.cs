using System.IO;
using IISFtpManager.Helper;
using IISFtpManager.ViewModel;
using Xunit;

namespace IISFtpManager.Tests
{
    public class UserListTests : TestEnvironment
    {
        [Fact]
        public void SavedListLoadsIntoMainViewModelWithoutPlainPassword()
        {
            var anna = AddUser("anna");
            StaticAppSettings.SaveUserList();
            // Cleared so LoadUsersList has to read the saved file rather than keep the list in
            // memory.
            StaticAppSettings.FtpUserList = null;

            StaticAppSettings.LoadUsersList();

            var loaded = Assert.Single(new ViewModelLocator().Main.FtpUsers);
            Assert.Equal(anna.ID, loaded.ID);
            Assert.Equal(anna.Password, loaded.Password);
            // The password survives the round trip but is not stored as plain text in the file.
            Assert.DoesNotContain(anna.Password, File.ReadAllText(StaticAppSettings.Settings.SystemSettings.FtpUserListPath));
        }

        [Fact]
        public void ReadOnlyModeSavesNothing()
        {
            StaticAppSettings.Settings.ReadOnlyModus = true;
            AddUser("anna");

            StaticAppSettings.SaveUserList();
            StaticAppSettings.LoadUsersList();
            // Adding through the view model must not write the file either.
            new ViewModelLocator().Main.FtpUsers.Add(new Model.FtpUser(true) { Name = "bert" });

            Assert.False(File.Exists(StaticAppSettings.Settings.SystemSettings.FtpUserListPath));
        }
    }
}
