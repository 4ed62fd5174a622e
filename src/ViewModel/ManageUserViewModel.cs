/*
 * Holds the user edited in the manage-user dialog. Initialize with an existing user marks the
 * username read-only; with no argument it creates a new FtpUser(true) whose name stays editable.
 */
using GalaSoft.MvvmLight;
using IISFtpManager.Model;

namespace IISFtpManager.ViewModel
{
  public class ManageUserViewModel : ViewModelBase
  {
    #region Property
    public bool UsernameReadOnly { get; set; }
    private FtpUser _ftpUser;

    public FtpUser FtpUser
    {
      get => _ftpUser;
      set
      {
        if (_ftpUser == value)
          return;
        _ftpUser = value;

        RaisePropertyChanged(() => FtpUser);
      }
    }
    #endregion
    public void Initialize(FtpUser ftpUser = null)
    {
      UsernameReadOnly = (ftpUser != null);
      FtpUser        = ftpUser ?? new FtpUser(true);
    }
  }
}
