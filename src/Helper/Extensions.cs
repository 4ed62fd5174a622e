/*
 * Turns OperationResult values into feedback for the user and runs one per-user action over many
 * users. ValidateOperationResult does not show boxes itself: it sends them through the messenger,
 * so whichever receiver handles ModifyMainWindow runs the box. ForEachUser gathers the outcome of
 * each user into one text result, which callers such as FolderHelper.DeleteMultipleFolders pass
 * on.
 */
using System;
using System.Collections.Generic;
using EasDataTransfer.DTO.Common;
using GalaSoft.MvvmLight.Messaging;
using IISFtpManager.Model;
using System.Windows;

namespace IISFtpManager.Helper
{
    public static class Extensions
    {
        public static bool ValidateOperationResult(this OperationResult result, bool showSuccess = false)
        {
            if (!result.Successful)
            {
                // The box is wrapped in a ModifyMainWindow message and does not use its window
                // argument; the error text is the result's own string form.
                Messenger.Default.Send(new ModifyMainWindow(window =>
                    MessageBox.Show("Ein Fehler ist aufgetreten:\n" + result, "Fehler", MessageBoxButton.OK, MessageBoxImage.Error)));
                return false;
            }

            if (showSuccess)
            {
                Messenger.Default.Send(new ModifyMainWindow(window =>
                     MessageBox.Show(result.ToString(), "Erfolg", MessageBoxButton.OK, MessageBoxImage.Information)));
            }

            return true;
        }

        /// <summary>
        /// Runs the action for each user on its own, so one failure does not stop the rest; the
        /// failures are listed in the message.
        /// </summary>
        public static OperationResult ForEachUser(this IEnumerable<FtpUser> ftpUsers, Func<FtpUser, OperationResult> action, string operation, string done)
        {
            try
            {
                var success = "";
                var failure = "";

                // An exception from the enumeration or from an action ends the loop at once, and
                // the catch below returns that exception, dropping the names gathered so far.
                foreach (var ftpUser in ftpUsers)
                {
                    var result = action(ftpUser);
                    if (result.Successful)
                    {
                        // Example: user A succeeds and user B fails with the short message denied;
                        // success becomes A plus a comma and space, failure becomes B - denied
                        // plus a line break, and the partial text is chosen with the trailing
                        // comma kept.
                        success += ftpUser.Name + ", ";
                    }
                    else
                    {
                        failure += ftpUser.Name + " - " + result.ShortMessage + "\n";
                    }
                }

                // Always returns a successful result, even when every action failed; the
                // failures appear only in the text.
                return new OperationResult(string.IsNullOrWhiteSpace(failure)
                    ? $"{operation} erfolgreich, für folgende Benutzer wurden {done}:\n{success}"
                    : $"{operation} teilweise erfolgreich, für folgende Benutzer wurden {done}:\n{success}\n\nFehler bei:\n{failure}");
            }
            catch (Exception exception)
            {
                return new OperationResult(exception);
            }
        }
    }
}
