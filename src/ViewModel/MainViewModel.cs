/*
 * View model for the main window. It exposes the FTP user list held in StaticAppSettings and
 * tracks the selected user. It offers commands that copy the selected user's name, password or
 * both to the clipboard. Changing the selection revalidates the ribbon and the copy commands, all
 * of which need a selection. The Loaded command runs the startup folder and Windows-user syncs
 * through ThreadingHelper with a busy text, then checks for an update and runs the ribbon's update
 * command when a new version exists.
 */
using System.Collections.ObjectModel;
using System.Windows;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using IISFtpManager.Helper;
using IISFtpManager.Model;

namespace IISFtpManager.ViewModel
{
	public class MainViewModel : ViewModelBase
	{
		#region Fields
    /// <summary>
    /// Ribbon commands and ribbon validation are reached through this locator instance.
    /// </summary>
    private readonly ViewModelLocator _locator = new ViewModelLocator();
    private FtpUser _selectedFtpUser;
    private RelayCommand _loaded;
    private RelayCommand _reloadUsersList;
    private RelayCommand _copyUsername;
    private RelayCommand _copyPassword;
    private RelayCommand _copyUsernameAndPassword;
    #endregion

    #region Commands
    /// <summary>
    /// Forwards the ribbon view model's command so main-view bindings can use it directly.
    /// </summary>
    public RelayCommand ModifyUser => _locator.Ribbon.ModifyUser;
    #endregion

    #region Properties
    /// <summary>
    /// Replacing the collection saves it at once (outside read-only mode) and hooks
    /// CollectionChanged so later adds and removes are saved too. Edits to a user's own fields do
    /// not raise that event.
    /// </summary>
    public ObservableCollection<FtpUser> FtpUsers
    {
      // The null-conditional yields null while no user list object is set.
      get => StaticAppSettings.FtpUserList?.FtpUsers;
      set
      {
        StaticAppSettings.FtpUserList.FtpUsers = value;
        StaticAppSettings.SaveUserList();
        StaticAppSettings.FtpUserList.FtpUsers.CollectionChanged += (sender, args) => StaticAppSettings.SaveUserList();

        RaisePropertyChanged(() => this.FtpUsers);
      }
    }

    public FtpUser SelectedFtpUser
    {
      get { return _selectedFtpUser; }
      set
      {
        // Returning early on an unchanged value skips redundant revalidation and change
        // notifications.
        if (_selectedFtpUser == value)
          return;
        _selectedFtpUser = value;

        _locator.Ribbon.ValidateRibbon();

        // Each copy command's CanExecute reads SelectedFtpUser, so bound controls must re-query it
        // after every change.
        CopyPassword.RaiseCanExecuteChanged();
        CopyUsername.RaiseCanExecuteChanged();
        CopyUsernameAndPassword.RaiseCanExecuteChanged();

        RaisePropertyChanged(() => this.SelectedFtpUser);
      }
    }
    #endregion

    #region Execution
    public RelayCommand Loaded
    {
      get
      {
        return _loaded ?? (_loaded = new RelayCommand(Loaded_Execute, () => true));
      }
    }

    private void Loaded_Execute()
    {
      ThreadingHelper.ExecuteOperationAsTask(() =>
      {
        var checkResult = new EasDataTransfer.DTO.Common.OperationResult();
        // Each sync runs only outside read-only mode and when its startup setting is on; a failed
        // result stops further checks and is returned as the operation's result.
        if (!StaticAppSettings.Settings.ReadOnlyModus && StaticAppSettings.Settings.SystemSettings.SyncFtpFoldersAtStartup)
        {
          checkResult = FolderHelper.CheckIfFolderExistsForUsers();
          if (!checkResult.Successful) return checkResult; 
        }

        if (!StaticAppSettings.Settings.ReadOnlyModus && StaticAppSettings.Settings.SystemSettings.SyncWindowsUserAtStartup)
        {
          checkResult = WindowsUserHelper.CheckForExistingUsers();
          if (!checkResult.Successful) return checkResult;
        }
      
        // Reached when both syncs were skipped or succeeded.
        return new EasDataTransfer.DTO.Common.OperationResult();
      }, "Synchronisiere Ordner und Windows Benutzer", false);

      // Prüfen, ob es nine neue Version gibt
      if (StaticAppSettings.SquirrelUpdateHelper.CheckForUpdate(out var checkUpdateReturnParameter).Successful)
        if (checkUpdateReturnParameter.NewVersionAvailable)
          _locator.Ribbon.CheckForUpdate.Execute(null);
    }
    #endregion
		#region Refresh
		public RelayCommand ReloadUsersList
		{
			get
			{
				return _reloadUsersList ?? (_reloadUsersList = new RelayCommand(ReloadUsersList_Execute, () => true));
			}
		}

		private void ReloadUsersList_Execute()
		{
		}
    #endregion
    #region UserIndents
    public RelayCommand CopyUsername
    {
	    get
	    {
		    return _copyUsername ?? (_copyUsername = new RelayCommand(CopyUsername_Execute, () => SelectedFtpUser != null));
	    }
    }

    private void CopyUsername_Execute()
    {
      // CanExecute requires a selection, so a bound invocation reaches this line with
      // SelectedFtpUser set.
      Clipboard.SetText(SelectedFtpUser.Name);
    }
    public RelayCommand CopyPassword
    {
	    get
	    {
		    return _copyPassword ?? (_copyPassword = new RelayCommand(CopyPassword_Execute, () => SelectedFtpUser != null));
	    }
    }

    private void CopyPassword_Execute()
    {
      Clipboard.SetText(SelectedFtpUser.Password);
    }

    public RelayCommand CopyUsernameAndPassword
    {
	    get
	    {
		    return _copyUsernameAndPassword ?? (_copyUsernameAndPassword = new RelayCommand(CopyUsernameAndPassword_Execute,
			    () => SelectedFtpUser != null));
	    }
    }

    private void CopyUsernameAndPassword_Execute()
    {
	    // Builds two lines joined by a bare newline, for example "Benutzername:ftp1" then
	    // "Passwort:secret".
	    Clipboard.SetText($"Benutzername:{SelectedFtpUser.Name}\nPasswort:{SelectedFtpUser.Password}");
    }

    #endregion
  }
}
