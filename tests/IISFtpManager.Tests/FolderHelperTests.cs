using System;
using System.IO;
using GalaSoft.MvvmLight.Messaging;
using IISFtpManager.Helper;
using IISFtpManager.Model;
using Xunit;

namespace IISFtpManager.Tests
{
    public class FolderHelperTests : TestEnvironment
    {
        [Fact]
        public void CheckCreateAndDeleteFolderOfUser()
        {
            var anna = AddUser("anna");
            var folder = Path.Combine(StaticAppSettings.Settings.SystemSettings.LocalUserPath, "anna");

            Assert.True(FolderHelper.CheckIfFolderExistsForUsers().Successful);
            // The check sets false for a user without a folder; a flag left null would fail this
            // assert.
            Assert.False(anna.State.FtpFolderExists);

            Assert.True(FolderHelper.CreateFtpFolder(anna).Successful);
            Assert.True(Directory.Exists(folder));
            // Cleared so that the assert below depends on CheckIfFolderExistsForUsers alone, not
            // on a value left by CreateFtpFolder.
            anna.State.FtpFolderExists = null;
            FolderHelper.CheckIfFolderExistsForUsers();
            Assert.True(anna.State.FtpFolderExists);

            Assert.True(FolderHelper.DeleteFolder(anna).Successful);
            Assert.False(Directory.Exists(folder));
            Assert.False(anna.State.FtpFolderExists);
        }

        [Fact]
        public void DeletingMissingFolderFailsAndLeavesFlag()
        {
            var anna = AddUser("anna");
            // Set beforehand to show that a failed delete leaves the flag untouched.
            anna.State.FtpFolderExists = true;

            Assert.False(FolderHelper.DeleteFolder(anna).Successful);
            Assert.True(anna.State.FtpFolderExists);
        }

        [Fact]
        public void DeleteMultipleFoldersListsFailures()
        {
            var anna = AddUser("anna");
            var bert = AddUser("bert");
            FolderHelper.CreateFtpFolder(anna);

            var result = FolderHelper.DeleteMultipleFolders(new[] { anna, bert });

            Assert.False(Directory.Exists(Path.Combine(StaticAppSettings.Settings.SystemSettings.LocalUserPath, "anna")));
            // Failures are listed one per line as "name - " after the header, and anna, whose
            // folder was deleted, is not listed.
            Assert.Contains("Fehler bei:\nbert - ", result.ShortMessage);
            Assert.DoesNotContain("anna - ", result.ShortMessage);
        }

        [Fact]
        public void WithoutLocalUserPathNoFolderCountsAsPresent()
        {
            var anna = AddUser("anna");
            FolderHelper.CreateFtpFolder(anna);
            // Without a user path, even a folder that exists on disk counts as absent.
            StaticAppSettings.Settings.SystemSettings.LocalUserPath = null;

            FolderHelper.CheckIfFolderExistsForUsers();

            Assert.False(anna.State.FtpFolderExists);
        }

        [Fact]
        public void FailingFolderTaskStillEndsBusyState()
        {
            BusyIndicator last = null;
            // Keeps only the last message, so the assert sees the final busy state sent after the
            // operation threw.
            Messenger.Default.Register<BusyIndicator>(this, message => last = message);

            var task = ThreadingHelper.ExecuteOperationAsTask(() => throw new IOException("Zugriff verweigert"), "Prüft vorhandene FTP Ordner");

            // Wait wraps the IOException in an AggregateException.
            Assert.Throws<AggregateException>(() => task.Wait());
            // Unregistered before asserting, so a failing assert does not leave this test on the
            // shared default messenger.
            Messenger.Default.Unregister(this);
            Assert.False(last.Active);
        }
    }
}
