/*
 * Backs a ribbon of commands that manage a list of FTP users, the Windows accounts and the folders
 * that go with them, plus settings, CSV import and export, and updates. Each command is a lazily
 * created RelayCommand whose execute method edits StaticAppSettings.FtpUserList, saves it, and
 * then hands follow-up Windows or folder work to ThreadingHelper as lambdas. The selected user is
 * read through the locator's main view model, and dialogs are opened by sending messages through
 * the messenger. IsReadOnly, set from the settings, makes most execute methods return at once, and
 * ValidateRibbon re-raises CanExecuteChanged on every command.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using EasDataTransfer.DTO.Common;
using Force.DeepCloner;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using IISFtpManager.Helper;
using IISFtpManager.Model;
using Microsoft.Win32;
using SquirrelReleaseHelperStandard.Model;

namespace IISFtpManager.ViewModel
{
    /// <summary>
    /// Holds no user list of its own; all reads and writes go to StaticAppSettings, and the other
    /// view models are reached through _locator.
    /// </summary>
    public class RibbonViewModel : ViewModelBase
    {
        /// <summary>
        /// Main, ManageUser and Settings are all reached through this one locator instance.
        /// </summary>
        private readonly ViewModelLocator _locator = new ViewModelLocator();
        /// <summary>
        /// Read through on every access, so it always reflects the main view model's current
        /// selection and is null when nothing is selected.
        /// </summary>
        private FtpUser SelectedFtpUser => _locator.Main.SelectedFtpUser;
        private bool _isReadOnly;
        /// <summary>
        /// Built-in Windows account names, lower-cased, that no FTP user may take.
        /// </summary>
        private static readonly string[] SystemAccountNames = { "administrator", "gast", "localadmin", "defaultaccount", "admin"};

        /// <summary>
        /// Every execute method except OpenSettings, CheckForUpdate, ReloadUsersList and Loaded
        /// returns at once while this is true. No CanExecute lambda reads it, so buttons stay
        /// enabled but do nothing.
        /// </summary>
        public bool IsReadOnly
        {
            get => _isReadOnly;
            set
            {
                // Skipping equal values keeps PropertyChanged from firing when Loaded or
                // OpenSettings write an unchanged flag.
                if (_isReadOnly == value)
                    return;
                _isReadOnly = value;
                RaisePropertyChanged(() => IsReadOnly);
            }
        }

        #region CMD

        /// <summary>
        /// Each command is built on its first get and cached in its backing field, so later gets
        /// return the same instance.
        /// </summary>
        public RelayCommand AddUser => _addUser ?? (_addUser = new RelayCommand(AddUser_Execute, () => true));
        private RelayCommand _addUser;
        private void AddUser_Execute()
        {
            if (IsReadOnly)
                return;

            // Initialize is called without a user here, unlike ModifyUser, which passes a copy of
            // the selection.
            _locator.ManageUser.Initialize();
            OpenDialog openDialog = new OpenDialog(typeof(IISFtpManager.View.ManageUser), _locator.ManageUser);
            // DialogResult is read right after Send, so this relies on the handler showing the
            // dialog modally during Send.
            Messenger.Default.Send(openDialog);
            if (openDialog.DialogResult == true)
            {
                // The duplicate check ignores case, like the CSV import, because Windows account
                // names do, so "Max" is rejected when "max" exists.
                if (StaticAppSettings.FtpUserList.FtpUsers.Any(x => string.Equals(x.Name, _locator.ManageUser.FtpUser.Name, StringComparison.OrdinalIgnoreCase)))
                {
                    ThreadingHelper.ShowMessageBox("Der Benutzer existiert bereits!", "Fehler", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                    return;
                }
                // Compared lower-cased against SystemAccountNames, so "Admin" and "ADMINISTRATOR"
                // are both refused.
                if (SystemAccountNames.Contains(_locator.ManageUser.FtpUser.Name.ToLowerInvariant()))
                {
                    ThreadingHelper.ShowMessageBox("Der Benutzer darf nicht wie Systemaccounts heißen!", "Fehler", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                    return;
                }
                // The user is added and saved before either question below is asked, so answering
                // no to both still keeps the new list entry.
                StaticAppSettings.FtpUserList.FtpUsers.Add(_locator.ManageUser.FtpUser);
                StaticAppSettings.SaveUserList();

                // Windows User direkt anlegen fragen
                ThreadingHelper.ExecuteOperationAsTaskWithConfirmation(() => WindowsUserHelper.CreateUser(_locator.ManageUser.FtpUser), "Soll der Benutzer auch direkt in Windows angelegt werden?", true);

                // Ordner direkt anlegen fragen
                ThreadingHelper.ExecuteOperationAsTaskWithConfirmation(() => FolderHelper.CreateFtpFolder(_locator.ManageUser.FtpUser), "Soll der Ordner auch direkt in Windows angelegt werden?", true);
            }
        }
        
        public RelayCommand ModifyUser => _modifyUser ?? (_modifyUser = new RelayCommand(ModifyUser_Execute, () => SelectedFtpUser != null));
        private RelayCommand _modifyUser;
        /// <summary>
        /// Swaps the edited copy into the list at the position of the original, found by ID.
        /// </summary>
        private void ModifyUser_Execute()
        {
            if (IsReadOnly)
                return;

            // The dialog edits a copy, so cancelling leaves the listed user as it was.
            _locator.ManageUser.Initialize(SelectedFtpUser.ShallowClone());
            OpenDialog openDialog = new OpenDialog(typeof(IISFtpManager.View.ManageUser), _locator.ManageUser);
            Messenger.Default.Send(openDialog);
            if (openDialog.DialogResult == true)
            {
                var newUser = _locator.ManageUser.FtpUser;
                // First throws InvalidOperationException if no user with this ID is still in the
                // list. For example, with the original at index 2, the copy is removed and
                // reinserted at index 2, so the list order is kept.
                var oldIndex = StaticAppSettings.FtpUserList.FtpUsers.IndexOf(StaticAppSettings.FtpUserList.FtpUsers.First(x => x.ID == newUser.ID));
                StaticAppSettings.FtpUserList.FtpUsers.RemoveAt(oldIndex);
                StaticAppSettings.FtpUserList.FtpUsers.Insert(oldIndex, newUser);
                // The old object is no longer in the list, so the selection is moved to the new
                // one.
                _locator.Main.SelectedFtpUser = newUser;
                StaticAppSettings.SaveUserList();
                // Passwort neu setzen?
                ThreadingHelper.ExecuteOperationAsTaskWithConfirmation(() => WindowsUserHelper.SetUserPassword(_locator.ManageUser.FtpUser), "Soll das Passwort des Windows Benutzers auch direkt gesetzt werden?", true);
                    
            }
        }
        public RelayCommand DeleteUser => _deleteUser ?? (_deleteUser = new RelayCommand(DeleteUser_Execute, () => SelectedFtpUser != null));
        private RelayCommand _deleteUser;
        /// <summary>
        /// Asks with a blocking MessageBox before anything is removed; answering No changes
        /// nothing.
        /// </summary>
        private void DeleteUser_Execute()
        {
            if (IsReadOnly)
                return;
            if (System.Windows.MessageBox.Show("Soll der Benutzer wirklich gelöscht werden?", "Löschen?", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Warning) == System.Windows.MessageBoxResult.Yes)
            {
                // The selection is captured first, because the lines below change SelectedFtpUser
                // before the deferred Windows and folder operations run.
                var userToDelete = SelectedFtpUser;
                StaticAppSettings.FtpUserList.FtpUsers.Remove(SelectedFtpUser);
                StaticAppSettings.SaveUserList();
                // Selects the first remaining user, or null when the list is now empty, which
                // makes the selection-based CanExecute lambdas false once they are re-evaluated.
                _locator.Main.SelectedFtpUser = StaticAppSettings.FtpUserList.FtpUsers.FirstOrDefault();

                // Delete Windows User?
                ThreadingHelper.ExecuteOperationAsTaskWithConfirmation(() => WindowsUserHelper.DeleteWindowsUser(userToDelete), "Soll der Benutzer auch direkt in Windows gelöscht werden?", true);

                // Delete Folder?
                ThreadingHelper.ExecuteOperationAsTaskWithConfirmation(() => FolderHelper.DeleteFolder(userToDelete), "Soll der Ordner auch direkt gelöscht werden?", true);
            }
        }
        public RelayCommand ClearUsers => _clearUsers ?? (_clearUsers = new RelayCommand(ClearUsers_Execute, () => true));
        private RelayCommand _clearUsers;
        /// <summary>
        /// Empties the whole list but keeps a copy of it for the deferred Windows and folder
        /// deletions.
        /// </summary>
        private void ClearUsers_Execute()
        {
            if (IsReadOnly)
                return;
            if (System.Windows.MessageBox.Show("Sollen wirklich alle Benutzer entfernt werden?", "Löschen", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Warning) == System.Windows.MessageBoxResult.Yes)
            {
                // ToList makes a separate list, so the Clear below does not empty the list handed
                // to the two deferred operations.
                var usersToDelete = StaticAppSettings.FtpUserList.FtpUsers.ToList().ShallowClone();
                StaticAppSettings.FtpUserList.FtpUsers.Clear();
                StaticAppSettings.SaveUserList();
                // Delete Windows User?
                ThreadingHelper.ExecuteOperationAsTaskWithConfirmation(() => WindowsUserHelper.DeleteMultipleWindowsUsers(usersToDelete), "Sollen die Windows Benutzer auch direkt gelöscht werden?", true);

                // Delete Folder?
                ThreadingHelper.ExecuteOperationAsTaskWithConfirmation(() => FolderHelper.DeleteMultipleFolders(usersToDelete), "Sollen die Ordner auch direkt gelöscht werden?", true);
            }
        }

        public RelayCommand ImportCSV => _importCSV ?? (_importCSV = new RelayCommand(ImportCSV_Execute, () => true));
        private RelayCommand _importCSV;
        /// <summary>
        /// Reads a file where each line is name;password and adds the users that pass the checks.
        /// </summary>
        private void ImportCSV_Execute()
        {
            if (IsReadOnly)
                return;
            var file = new OpenFileDialog();

            var dialogResult = false;
            // dialogResult is set inside the callback, so the check after Send sees true only if
            // the handler ran the callback during Send and the user confirmed.
            MessengerInstance.Send(new ModifyMainWindow(window =>
            {
                dialogResult = file.ShowDialog(window) == true;
            }));

            if (!dialogResult)
                return;
            try
            {
                // ReadAllLines throws on an unreadable file; the catch below shows the message and
                // nothing is saved.
                var users = File.ReadAllLines(file.FileName);
                var count = 0;
                foreach (var user in users)
                {
                    // For "anna;pw1" the name is "anna" and the password "pw1". For "a;b;c" they
                    // are "a" and "c", and a line without ';' gives the whole line as both name
                    // and password.
                    var username = user.Split(';').First();
                    var password = user.Split(';').Last();
                    // Skips names already present, ignoring case, so re-importing the same file
                    // adds nothing. Duplicates within one file are also skipped, because each
                    // added user is seen by the next check. System account names are skipped too.
                    if (!StaticAppSettings.FtpUserList.FtpUsers.Any(x =>x.Name?.ToLowerInvariant() == username.ToLowerInvariant()) && !SystemAccountNames.Contains(username.ToLowerInvariant()))
                    {
                        StaticAppSettings.FtpUserList.FtpUsers.Add(new FtpUser()
                        {
                            Name = username,
                            Password = password
                        });
                        count++;
                    }
                }
                // Saved once after the loop, so an exception partway through leaves earlier
                // additions in memory but unsaved.
                StaticAppSettings.SaveUserList();

                // count includes only added users, so skipped lines are not reported.
                System.Windows.MessageBox.Show($"{count} Benutzer wurden erfolgreich importiert!", "Erfolg", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
            }
            catch (Exception e)
            {
                System.Windows.MessageBox.Show($"Fehler bei Import:\n{e.Message}", "Fehler", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }


        public RelayCommand ExportCSV => _exportCSV ?? (_exportCSV = new RelayCommand(ExportCSV_Execute, () => true));
        private RelayCommand _exportCSV;
        /// <summary>
        /// Writes every user as name;password, one per line, in the format ImportCSV reads.
        /// </summary>
        private void ExportCSV_Execute()
        {
            if (IsReadOnly)
                return;
            var file = new SaveFileDialog();

            var dialogResult = false;
            // Same synchronous pattern as ImportCSV: dialogResult is only valid if the callback
            // runs during Send.
            MessengerInstance.Send(new ModifyMainWindow(window =>
            {
                dialogResult = file.ShowDialog(window) == true;
            }));


            if (!dialogResult)
                return;
            try
            {
                var users = StaticAppSettings.FtpUserList.FtpUsers.ToList();
                string fileContent = String.Empty;
                // Two users give "anna;pw1\nbob;pw2\n"; an empty list gives an empty file.
                users.ForEach(x => { fileContent += $"{x.Name};{x.Password}\n"; });
                // WriteAllText replaces any existing file at that path.
                File.WriteAllText(file.FileName, fileContent);
                System.Windows.MessageBox.Show($"{users.Count} Benutzer wurden erfolgreich exportiert!", "Erfolg", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
            }
            catch (Exception e)
            {
                System.Windows.MessageBox.Show($"Fehler bei Export:\n{e.Message}", "Fehler", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }

        public RelayCommand CheckIfFtpFolderExist =>
            _checkIfFtpFolderExist ?? (_checkIfFtpFolderExist = new RelayCommand(CheckIfFtpFolderExist_Execute, () => true));
        private RelayCommand _checkIfFtpFolderExist;
        private void CheckIfFtpFolderExist_Execute()
        {
            if (IsReadOnly)
                return;
            // Passes the helper as a method group with a status text; no user is selected or
            // changed here.
            ThreadingHelper.ExecuteOperationAsTask(FolderHelper.CheckIfFolderExistsForUsers, "Prüft vorhandene FTP Ordner", false);
        }

        public RelayCommand CreateMissingFolders =>
            _createMissingFolders ?? (_createMissingFolders = new RelayCommand(CreateMissingFolders_Execute, () => true));
        private RelayCommand _createMissingFolders;

        private void CreateMissingFolders_Execute()
        {
            if (IsReadOnly)
                return;
            ThreadingHelper.ExecuteOperationAsTask(FolderHelper.CreateMissingFtpFolders, "Erstelle fehlende FTP Ordner", true);
        }

        public RelayCommand CreateFolderForUser =>
            _createFolderForUser ?? (_createFolderForUser = new RelayCommand(CreateFolderForUser_Execute, () => SelectedFtpUser != null));
        private RelayCommand _createFolderForUser;

        private void CreateFolderForUser_Execute()
        {
            if (IsReadOnly)
                return;

            // The lambda reads SelectedFtpUser when it runs, so a selection change in between
            // targets the newer user.
            ThreadingHelper.ExecuteOperationAsTask(() => FolderHelper.CreateFtpFolder(SelectedFtpUser), "Erstelle FTP Ordner", true);
        }

        public RelayCommand DeleteFolderForUser =>
            _deleteFolderForUser ?? (_deleteFolderForUser = new RelayCommand(DeleteFolderForUser_Execute, () => SelectedFtpUser != null));
        private RelayCommand _deleteFolderForUser;

        private void DeleteFolderForUser_Execute()
        {
            if (IsReadOnly)
                return;
            // The question text uses the name selected now, while the lambda reads SelectedFtpUser
            // later when invoked.
            ThreadingHelper.ExecuteOperationAsTaskWithConfirmation(() =>  FolderHelper.DeleteFolder(SelectedFtpUser), $"Solle der Order für den Benutzer {SelectedFtpUser.Name} wirklich gelöscht werden?", true);
        }

        public RelayCommand DeleteFoldersForAllUsers =>
            _deleteFoldersForAllUsers ?? (_deleteFoldersForAllUsers = new RelayCommand(DeleteFoldersForAllUsers_Execute, () => true));
        private RelayCommand _deleteFoldersForAllUsers;

        private void DeleteFoldersForAllUsers_Execute()
        {
            if (IsReadOnly)
                return;
            // Passes the live list itself, unlike ClearUsers, which passes a copy.
            ThreadingHelper.ExecuteOperationAsTaskWithConfirmation(() => FolderHelper.DeleteMultipleFolders(StaticAppSettings.FtpUserList.FtpUsers), "Sollen die Order für alle Benutzer wirklich gelöscht werden?", true);
        }


        public RelayCommand CheckForExistingUsers =>
            _checkForExistingUsers ?? (_checkForExistingUsers = new RelayCommand(CheckForExistingUsers_Execute, () => true));
        private RelayCommand _checkForExistingUsers;
        private void CheckForExistingUsers_Execute()
        {
            if (IsReadOnly)
                return;

            ThreadingHelper.ExecuteOperationAsTask(WindowsUserHelper.CheckForExistingUsers, "Gleiche Benutzer mit Windows Benutzern ab", false);
        }

        public RelayCommand CreateMissingUsers =>  _createMissingUsers ?? (_createMissingUsers = new RelayCommand(CreateMissingUsers_Execute, () => true));
        private RelayCommand _createMissingUsers;
        private void CreateMissingUsers_Execute()
        {
            if (IsReadOnly)
                return;
            ThreadingHelper.ExecuteOperationAsTask(WindowsUserHelper.CreateMissingUsers, "Erstelle fehlende Windows Benutzer", true);
        }

        /// <summary>
        /// WindowsUserExists is compared with != true, so the command is enabled when it is false
        /// or null and disabled only when it is true.
        /// </summary>
        public RelayCommand CreateWindowsUser => _createWindowsUser ?? (_createWindowsUser = new RelayCommand(CreateWindowsUser_Execute, () => SelectedFtpUser != null && SelectedFtpUser.State.WindowsUserExists != true));
        private RelayCommand _createWindowsUser;
        private void CreateWindowsUser_Execute()
        {
            if (IsReadOnly)
                return;
            ThreadingHelper.ExecuteOperationAsTask(() => WindowsUserHelper.CreateUser(SelectedFtpUser), "Erstelle Benutzer", true);
        }

        public RelayCommand DeleteWindowsUser => _deleteWindowsUser ?? (_deleteWindowsUser = new RelayCommand(DeleteWindowsUser_Execute, () => SelectedFtpUser != null));
        private RelayCommand _deleteWindowsUser;
        private void DeleteWindowsUser_Execute()
        {
            if (IsReadOnly)
                return;
            // As with DeleteFolderForUser, the name in the question is taken now and the user in
            // the lambda later.
            ThreadingHelper.ExecuteOperationAsTaskWithConfirmation(() => WindowsUserHelper.DeleteWindowsUser(SelectedFtpUser), $"Soll der Windows Benutzer {SelectedFtpUser.Name} wirklich gelöscht werden?", true);
        }

        public RelayCommand SetPasswordForUser => _setPasswordForUser ?? (_setPasswordForUser = new RelayCommand(SetPasswordForUser_Execute, () => SelectedFtpUser != null));
        private RelayCommand _setPasswordForUser;
        private void SetPasswordForUser_Execute()
        {
            if (IsReadOnly)
                return;
            ThreadingHelper.ExecuteOperationAsTask(() => WindowsUserHelper.SetUserPassword(SelectedFtpUser), "Setze Passwort für den Windows Benutzer", true);
        }

        public RelayCommand SetPasswordForAllUsers => _setPasswordForAllUsers ?? (_setPasswordForAllUsers = new RelayCommand(SetPasswordForAllUsers_Execute, () => true));
        private RelayCommand _setPasswordForAllUsers;
        private void SetPasswordForAllUsers_Execute()
        {
            if (IsReadOnly)
                return;
            // Hands over the live user list rather than a copy.
            ThreadingHelper.ExecuteOperationAsTaskWithConfirmation(() => WindowsUserHelper.SetPasswordForAllUsers(StaticAppSettings.FtpUserList.FtpUsers), "Soll für alle Benutzer das Windows Kennwort neu gesetzt werden?", true);
        }

        public RelayCommand DeleteAllWindowsUsers =>
            _deleteAllWindowsUsers ?? (_deleteAllWindowsUsers = new RelayCommand(DeleteAllWindowsUsers_Execute, () => true));
        private RelayCommand _deleteAllWindowsUsers;
        private void DeleteAllWindowsUsers_Execute()
        {
            if (IsReadOnly)
                return;
            // Hands over the live user list; the list itself is not cleared here.
            ThreadingHelper.ExecuteOperationAsTaskWithConfirmation(() => WindowsUserHelper.DeleteMultipleWindowsUsers(StaticAppSettings.FtpUserList.FtpUsers), "Sollen die Windows Benutzer auch direkt gelöscht werden?", true);
        }

        public RelayCommand RenewAllPasswords => _renewAllPasswords ?? (_renewAllPasswords = new RelayCommand(RenewAllPasswords_Execute, () => true));
        private RelayCommand _renewAllPasswords;
        private void RenewAllPasswords_Execute()
        {
            if (IsReadOnly)
                return;
            // This call also passes a warning icon and a status text, which the other calls leave
            // out.
            ThreadingHelper.ExecuteOperationAsTaskWithConfirmation(() => WindowsUserHelper.RenewAllPasswordsForUsers(), "Sollen wirklich alle Passwörter neu generiert werden?", true, System.Windows.MessageBoxImage.Warning, "Erneuere Alle Passwörter");
        }

        public RelayCommand OpenSettings => _openSettings ?? (_openSettings = new RelayCommand(OpenSettings_Execute, () => true));
        private RelayCommand _openSettings;

        /// <summary>
        /// Opens the settings dialog on a copy and stores, saves and applies the result only when
        /// the dialog returns true.
        /// </summary>
        private void OpenSettings_Execute()
        {
            // The settings are edited on a copy, SystemSettings included, so cancelling leaves
            // StaticAppSettings.Settings untouched.
            Settings settingsToEdit = StaticAppSettings.Settings.ShallowClone();
            // ShallowClone copies references, so without this second clone edits to SystemSettings
            // would reach the object still held by StaticAppSettings.Settings.
            settingsToEdit.SystemSettings = settingsToEdit.SystemSettings.ShallowClone();
            var vm = _locator.Settings;
            vm.Initialize(settingsToEdit);
            OpenDialog openDialog = new OpenDialog(typeof(IISFtpManager.View.Settings), vm);
            Messenger.Default.Send(openDialog);
            if (openDialog.DialogResult == true)
            {
                // The settings object from the dialog view model replaces the stored one before it
                // is saved.
                StaticAppSettings.Settings = vm.Settings;
                StaticAppSettings.SaveSettings();

                // Runs after SaveSettings, so the reload sees the settings just stored.
                StaticAppSettings.LoadUsersList();
                // Read from the copy handed to the dialog, not from vm.Settings.
                IsReadOnly = settingsToEdit.ReadOnlyModus;
            }
        }

        public RelayCommand CheckForUpdate => _checkForUpdate ?? (_checkForUpdate = new RelayCommand(CheckForUpdate_Execute, () => true));
        private RelayCommand _checkForUpdate;

        /// <summary>
        /// Checks for a new version, asks before installing it, and reports progress through busy
        /// indicator messages.
        /// </summary>
        private void CheckForUpdate_Execute()
        {
            // Returns when the check result does not validate; checkForUpdateWorker is used only
            // after that.
            if (!StaticAppSettings.SquirrelUpdateHelper.CheckForUpdate(out CheckUpdateReturnParameter checkForUpdateWorker).ValidateOperationResult(false))
                return;
            if (checkForUpdateWorker.NewVersionAvailable)
            {
                if (System.Windows.MessageBox.Show($"Neue Version{checkForUpdateWorker.FutureVersion} steht zur Verfügung, update starten?", "Update", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Information) == System.Windows.MessageBoxResult.Yes)
                {
                    // The first callback receives progress reports and the second receives the
                    // final result.
                    StaticAppSettings.SquirrelUpdateHelper.UpdateWithProgress(progress =>
                    {
                        // Each progress report sends a new indicator message with the current
                        // value for the main window.
                        MessengerInstance.Send(new BusyIndicator(true, BusyIndicator.Indicator.MainWindow)
                        {
                            CurrentValue = progress.Progress,
                            Text = "Installiere Update"
                        });

                    }, operationResult =>
                    {
                        // Hides the busy indicator; a failed update shows its error instead of the
                        // success message.
                        MessengerInstance.Send(new BusyIndicator(false, BusyIndicator.Indicator.MainWindow));
                        if (!operationResult.ValidateOperationResult(false))
                            return;
                        // The message box is shown inside a ModifyMainWindow callback, through the
                        // same messenger path the file dialogs use.
                        MessengerInstance.Send(new ModifyMainWindow(window =>
                        {
                            System.Windows.MessageBox.Show("Neue Version wurde erfolgreich installiert. Sie wird allerdings erst nach einem Neustart aktiv", "Update", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                        }));
                        return;
                    });
                }
            }
            else
                MessengerInstance.Send(new ModifyMainWindow(window =>
                {
                    // Also sent through ModifyMainWindow, the same way as the success message.
                    System.Windows.MessageBox.Show("Die neueste Version ist bereits installiert!", "Update");
                }));
        }

        public RelayCommand ReloadUsersList => _reloadUsersList ?? (_reloadUsersList = new RelayCommand(ReloadUsersList_Execute, () => true));
        private RelayCommand _reloadUsersList;
        /// <summary>
        /// Reloads the list without an IsReadOnly check, so it works in read-only mode too.
        /// </summary>
        private void ReloadUsersList_Execute()
        {
            StaticAppSettings.LoadUsersList();
        }


        public RelayCommand Loaded => _loaded ?? (_loaded = new RelayCommand(Loaded_Execute, () => true));
        private RelayCommand _loaded;
        /// <summary>
        /// Takes the read-only flag from the stored settings when the view has loaded.
        /// </summary>
        private void Loaded_Execute()
        {
            IsReadOnly = StaticAppSettings.Settings.ReadOnlyModus;
        }
        #endregion

        #region Command Validation
        /// <summary>
        /// The CanExecute lambdas that read SelectedFtpUser are only re-evaluated when
        /// RaiseCanExecuteChanged fires, and this method fires it for all commands.
        /// </summary>
        public void ValidateRibbon()
        {
            // Only public properties typed exactly RelayCommand are picked. GetValue runs each
            // lazy getter, so commands not yet built are created here before being raised.
            GetType()
                .GetProperties()
                .Where(x => x.PropertyType == typeof(RelayCommand))
                .ToList()
                .ForEach(x => x.PropertyType.GetMethod("RaiseCanExecuteChanged")?.Invoke(x.GetValue(this), null));
        }
        #endregion
    }
}
