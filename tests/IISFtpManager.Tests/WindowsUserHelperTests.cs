using System;
using System.IO;
using System.Linq;
using IISFtpManager.Helper;
using Xunit;

namespace IISFtpManager.Tests
{
    /// <summary>
    /// Runs against stubs/net, which the README's test command puts on PATH.
    /// </summary>
    public class WindowsUserHelperTests : TestEnvironment
    {
        /// <summary>
        /// The net stub keeps each account as a file under net/users holding its password, and each
        /// group as a file with one member per line.
        /// </summary>
        private string Account(string name) => File.ReadAllText(Path.Combine(Root, "net", "users", name));
        private bool AccountExists(string name) => File.Exists(Path.Combine(Root, "net", "users", name));
        private string[] GroupMembers(string group) => File.ReadAllLines(Path.Combine(Root, "net", "groups", group));

        [Fact]
        public void CreateUserAddsAccountToGroup()
        {
            StaticAppSettings.Settings.SystemSettings.FtpUserGroupName = "FTP-Kunden";
            var anna = AddUser("anna");
            var bert = AddUser("bert");

            Assert.True(WindowsUserHelper.CreateUser(anna).Successful);
            Assert.True(WindowsUserHelper.CreateUser(bert).Successful);

            Assert.True(anna.State.WindowsUserExists);
            Assert.Equal(anna.Password, Account("anna"));
            // Members are kept in the order their accounts were created.
            Assert.Equal(new[] { "anna", "bert" }, GroupMembers("FTP-Kunden"));
            // Creating an account that already exists fails.
            Assert.False(WindowsUserHelper.CreateUser(anna).Successful);
        }

        [Fact]
        public void CheckForExistingUsersSetsFlags()
        {
            var anna = AddUser("anna");
            var bert = AddUser("bert");
            WindowsUserHelper.CreateUser(anna);
            // Cleared so the assert below depends on CheckForExistingUsers alone.
            anna.State.WindowsUserExists = null;

            Assert.True(WindowsUserHelper.CheckForExistingUsers().Successful);

            Assert.True(anna.State.WindowsUserExists);
            // A user without an account is set to false, not left null.
            Assert.False(bert.State.WindowsUserExists);
        }

        [Fact]
        public void SetPasswordForOneAndAllUsers()
        {
            var anna = AddUser("anna");
            var bert = AddUser("bert");
            WindowsUserHelper.CreateUser(anna);
            WindowsUserHelper.CreateUser(bert);

            anna.Password = "neu1";
            Assert.True(WindowsUserHelper.SetUserPassword(anna).Successful);
            Assert.Equal("neu1", Account("anna"));

            anna.Password = "neu2";
            bert.Password = "neu3";
            WindowsUserHelper.SetPasswordForAllUsers(StaticAppSettings.FtpUserList.FtpUsers);
            Assert.Equal("neu2", Account("anna"));
            Assert.Equal("neu3", Account("bert"));
        }

        [Fact]
        public void DeleteOneAndSeveralAccounts()
        {
            var anna = AddUser("anna");
            var bert = AddUser("bert");
            var carl = AddUser("carl");
            WindowsUserHelper.CreateUser(anna);
            WindowsUserHelper.CreateUser(bert);

            Assert.True(WindowsUserHelper.DeleteWindowsUser(anna).Successful);
            Assert.False(AccountExists("anna"));
            Assert.False(anna.State.WindowsUserExists);
            // This test sets no group name, so the members are expected under FTP-Users.
            Assert.Equal(new[] { "bert" }, GroupMembers("FTP-Users"));

            var result = WindowsUserHelper.DeleteMultipleWindowsUsers(new[] { bert, carl });
            Assert.False(AccountExists("bert"));
            // carl never got an account, so only carl is listed as failed; bert was deleted.
            Assert.Contains("Fehler bei:\ncarl - ", result.ShortMessage);
            Assert.DoesNotContain("bert - ", result.ShortMessage);
        }

        [Fact]
        public void DeletingMissingAccountFailsAndLeavesFlag()
        {
            var anna = AddUser("anna");
            anna.State.WindowsUserExists = true;

            var result = WindowsUserHelper.DeleteWindowsUser(anna);

            Assert.False(result.Successful);
            Assert.Contains("2221", result.ShortMessage);
            Assert.True(anna.State.WindowsUserExists);
        }

        [Fact]
        public void CreateMissingUsersCreatesOnlyThoseWithoutAccount()
        {
            // With no users in the list, the call reports failure.
            Assert.False(WindowsUserHelper.CreateMissingUsers().Successful);
            var anna = AddUser("anna");
            AddUser("bert");
            WindowsUserHelper.CreateUser(anna);

            var result = WindowsUserHelper.CreateMissingUsers();

            Assert.True(result.Successful);
            // The message starts with the number of accounts created: only bert, since anna
            // already had one.
            Assert.StartsWith("1 ", result.ShortMessage);
            Assert.True(AccountExists("bert"));
        }

        [Fact]
        public void RenewAllPasswordsSavesAndSetsThem()
        {
            var anna = AddUser("anna");
            var bert = AddUser("bert");
            WindowsUserHelper.CreateUser(anna);
            var oldPassword = anna.Password;

            Assert.True(WindowsUserHelper.RenewAllPasswordsForUsers().Successful);

            Assert.NotEqual(oldPassword, anna.Password);
            Assert.Equal(25, anna.Password.Length);
            Assert.Equal(anna.Password, Account("anna"));
            // Renewing passwords does not create missing accounts.
            Assert.False(AccountExists("bert"));
            var saved = StaticAppSettings.UsersListHelper.LoadSettings().FtpUsers;
            // The saved list holds the new passwords of all users, including bert, who has no
            // account.
            Assert.Equal(new[] { anna.Password, bert.Password }, saved.Select(x => x.Password));
        }
    }
}
