using EasDataTransfer.DTO.Common;
using GalaSoft.MvvmLight.Messaging;
using IISFtpManager.Model;
using System.Windows;

namespace IISFtpManager.Helper
{
    public static class Extensions
    {
        /// <summary>
        /// Returns false and shows an error box for a failed result; on success it shows a message
        /// only when showSuccess is set. The box is shown through a ModifyMainWindow message so the
        /// receiver can run it on the main window.
        /// </summary>
        public static bool ValidateOperationResult(this OperationResult result, bool showSuccess = false)
        {
            if (!result.Successful)
            {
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
    }
}
