using System;
using System.IO;
using IISFtpManager.Helper;
using IISFtpManager.Model;
using Xunit;

// StaticAppSettings is shared by every test, so they run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IISFtpManager.Tests
{
    /// <summary>
    /// Points the settings, the user list, the user folders and the net stand-in's accounts at a
    /// new temporary folder for each test.
    /// </summary>
    public abstract class TestEnvironment : IDisposable
    {
        protected readonly string Root = Path.Combine(Path.GetTempPath(), "IISFtpManager.Tests", Guid.NewGuid().ToString("N"));

        protected TestEnvironment()
        {
            Directory.CreateDirectory(Root);
            Environment.SetEnvironmentVariable("NET_STUB_DIR", Path.Combine(Root, "net"));
            StaticAppSettings.Settings = new Settings { ReadOnlyModus = false };
            StaticAppSettings.Settings.SystemSettings.LocalUserPath = Path.Combine(Root, "ftp");
            StaticAppSettings.Settings.SystemSettings.FtpUserListPath = Path.Combine(Root, "FtpUsers.config");
            StaticAppSettings.FtpUserList = new FtpUserList();
        }

        protected FtpUser AddUser(string name)
        {
            var ftpUser = new FtpUser(true) { Name = name };
            StaticAppSettings.FtpUserList.FtpUsers.Add(ftpUser);
            return ftpUser;
        }

        public void Dispose()
        {
            Directory.Delete(Root, true);
        }
    }
}
