/*
 * Root of the user list file; the observable collection lets bound views follow additions and
 * removals.
 */
using System;
using System.Collections.ObjectModel;

namespace IISFtpManager.Model
{
    [Serializable]
    public class FtpUserList
    {
        public ObservableCollection<FtpUser> FtpUsers { get; set; } = new ObservableCollection<FtpUser>();
    }
}
