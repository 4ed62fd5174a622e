/*
 * Paths and names held by Settings: the folder containing the per-user folders, the user list file
 * path and the group name.
 */
namespace IISFtpManager.Model
{
    [System.Serializable]
    public class SystemSettings
    {
        public string LocalUserPath { get; set; }
        public string FtpUserListPath { get; set; }
        public string FtpUserGroupName { get; set; }

        public string ActualUserGroupName
        {
            get
            {
                // Only null falls back to FTP-Users; an empty name stays empty.
                return FtpUserGroupName ?? "FTP-Users";
            }
        }

        public bool SyncFtpFoldersAtStartup { get; set; }
        public bool SyncWindowsUserAtStartup { get; set; }
    }
}
