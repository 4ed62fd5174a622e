/*
 * Keeps each user's FtpFolderExists flag in step with the disk, where a user's folder is the user
 * name joined under SystemSettings.LocalUserPath. Bulk creation lists the missing names, asks for
 * confirmation in a yes/no message box, creates the folders and then rechecks all users so the
 * flags match. Single create and delete update only that user's flag, and bulk delete runs the
 * single delete for each user through ForEachUser. The methods returning OperationResult turn
 * exceptions into failed results instead of throwing.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.XPath;
using EasDataTransfer.DTO.Common;
using IISFtpManager.Model;

namespace IISFtpManager.Helper
{
    public static class FolderHelper
    {
        public static OperationResult CheckIfFolderExistsForUsers()
        {
            try
            {
                foreach (var ftpUser in StaticAppSettings.FtpUserList.FtpUsers)
                {
                    ftpUser.State.FtpFolderExists = CheckIfFolderExists(ftpUser);
                }

                return new OperationResult();
            }
            catch (Exception exception)
            {
                return new OperationResult(exception);
            }
        }

        public static bool CheckIfFolderExists(FtpUser ftpUser)
        {
            // Without a configured base path every user counts as having no folder.
            if (StaticAppSettings.Settings?.SystemSettings?.LocalUserPath == null)
                return false;

            // Both the base folder and the user's subfolder must exist; for base D:\ftp and user
            // anna the second check is D:\ftp\anna.
            return Directory.Exists(StaticAppSettings.Settings.SystemSettings.LocalUserPath) && Directory.Exists(Path.Combine(StaticAppSettings.Settings.SystemSettings.LocalUserPath, ftpUser.Name));
        }

        public static OperationResult CreateMissingFtpFolders()
        {
            try
            {
                // A null list, a null collection or an empty collection all give a failed result.
                if (StaticAppSettings.FtpUserList?.FtpUsers?.Any() != true)
                {
                    return new OperationResult(false, "Keine Benutzer vorhanden.");
                }

                // The names are gathered before the prompt, so the dialog shows the same list that
                // is then created.
                var userWithoutFolders = StaticAppSettings.FtpUserList
                    .FtpUsers.Where(x => CheckIfFolderExists(x) == false).Select(x => x.Name).ToList();

                if (!userWithoutFolders.Any())
                {
                    return new OperationResult("Es müssen keine Ordner erstellt werden!");
                }

                var confirm = MessageBox.Show($"Folgende Ordner werden angelegt in {StaticAppSettings.Settings.SystemSettings.LocalUserPath}:\n" + string.Join(", ", userWithoutFolders ) +"\n\nFortfahren?","Bestätigen" , MessageBoxButton.YesNo, MessageBoxImage.Question);

                if (confirm == MessageBoxResult.Yes)
                {
                    userWithoutFolders.ForEach(x =>
                    {
                        Directory.CreateDirectory(Path.Combine(StaticAppSettings.Settings.SystemSettings.LocalUserPath, x));
                    });

                    // Rechecks every user instead of setting flags only for the created folders;
                    // the returned result is not inspected.
                    CheckIfFolderExistsForUsers();

                    return new OperationResult($"{userWithoutFolders.Count} Ordner wurden angelegt.");
                }

                // Answering No returns a failed result, so a caller that validates it shows an
                // error box.
                return new OperationResult(false, "Erstellen abgebrochen");
            }
            catch (Exception exception)
            {
                return new OperationResult(exception);
            }
        }


        public static OperationResult CreateFtpFolder(FtpUser ftpUser)
        {
            try
            {
                var folderPath = Path.Combine(StaticAppSettings.Settings.SystemSettings.LocalUserPath, ftpUser.Name);
                // An existing folder gives a success with no message and leaves the user's flag
                // unchanged.
                if (Directory.Exists(folderPath))
                {
                    return new OperationResult();
                }

                Directory.CreateDirectory(folderPath);

                ftpUser.State.FtpFolderExists = true;

                return new OperationResult($"Ordner ({folderPath}) erfolgreich angelegt");
            }
            catch (Exception exception)
            {
                return new OperationResult(exception);
            }
        }

        public static OperationResult DeleteFolder(FtpUser ftpUser)
        {
            try
            {
                var folderPath = Path.Combine(StaticAppSettings.Settings.SystemSettings.LocalUserPath, ftpUser.Name);
                // Deletes recursively with all contents; if this throws, for example because the
                // folder is missing, the catch returns a failed result and the flag stays as it
                // was.
                Directory.Delete(folderPath, true);

                ftpUser.State.FtpFolderExists = false;

                return new OperationResult($"Order ({folderPath}) wurde erfolgreich gelöscht.");
            }
            catch (Exception exception)
            {
                return new OperationResult(exception);
            }
        }
        
        public static OperationResult DeleteMultipleFolders(System.Collections.Generic.IEnumerable<FtpUser> ftpUsers)
        {
            return ftpUsers.ForEachUser(DeleteFolder, "Löschen", "die Ordner erfolgreich gelöscht");
        }

    }
}
