using System.Linq;
using System.Threading.Tasks;

namespace IISFtpManager.Helper
{
    using System;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Threading;
    using EasDataTransfer.DTO.Common;
    using GalaSoft.MvvmLight.Messaging;
    using IISFtpManager.Model;

    /// <summary>
    /// Provides some threading helper methods.
    /// </summary>
    public static class ThreadingHelper
    {
        #region Methods

        /// <summary>
        /// Locks the main window and shows the wait cursor.
        /// </summary>
        /// <param name="text">Text (reason), currently not shown.</param>
        /// <param name="percentage">Current percentage, currently not used.</param>
        public static void ShowLoadingbar(string text, int? percentage = null)
        {
            Application.Current.Dispatcher.BeginInvokeIfRequired(() => { WaitAndLockMainWindow(true, false); });
        }

        /// <summary>
        /// Locks the main window and shows the wait cursor.
        /// </summary>
        /// <param name="text">Text (reason), currently not shown.</param>
        /// <param name="current">Current working percentage, currently not used.</param>
        /// <param name="all">All percentages, currently not used.</param>
        public static void ShowLoadingbar(string text, double current, double all)
        {
            Application.Current.Dispatcher.BeginInvokeIfRequired(() => { WaitAndLockMainWindow(true, false); });
        }



        /// <summary>
        /// Unlocks the main window and resets the cursor.
        /// </summary>
        /// <param name="unfreezeUi">Indicates whether the UI should be unfreezed.</param>
        public static void HideLoadingbar(bool unfreezeUi = true)
        {
            // Passing unfreezeUi false keeps the window locked.
            Application.Current.Dispatcher.BeginInvokeIfRequired(() => { WaitAndLockMainWindow(!unfreezeUi, false); });
        }

        /// <summary>
        /// Behavior like MessageBox.Show, but the main window will be unlocked first.
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="title">Title</param>
        /// <param name="button">Available button(s)</param>
        /// <param name="image">Image</param>
        /// <param name="preSelect">Preselect anser</param>
        /// <returns>The result</returns>
        public static MessageBoxResult ShowMessageBox(string message, string title,
            MessageBoxButton button = MessageBoxButton.OK, MessageBoxImage image = MessageBoxImage.Information,
            MessageBoxResult preSelect = MessageBoxResult.OK)
        {
            // Unlocks the window first so the user can answer the message box.
            HideLoadingbar(true);

            return Application.Current.Dispatcher.InvokeIfRequired(() =>
                MessageBox.Show(message, title, button, image, preSelect));
        }

        /// <summary>
        /// Checks if invoke is required and invokes it.
        /// </summary>
        /// <param name="dispatcher">Target Dispatcher</param>
        /// <param name="operation">Operation to invoke</param>
        public static void BeginInvokeIfRequired(this Dispatcher dispatcher, Action operation)
        {
            if (operation != null)
            {
                // Runs at once on the dispatcher thread; otherwise it is queued and this call
                // returns before it runs.
                if (dispatcher.CheckAccess())
                {
                    operation();
                }
                else
                {
                    dispatcher.BeginInvoke(operation);
                }
            }
        }

        /// <summary>
        /// Checks if invoke is required and invokes it.
        /// </summary>
        /// <param name="dispatcher">Target Dispatcher</param>
        /// <param name="operation">Operation to invoke</param>
        public static T InvokeIfRequired<T>(this Dispatcher dispatcher, Func<T> operation)
        {
            if (operation != null)
            {
                if (dispatcher.CheckAccess())
                {
                    return operation();
                }
                else
                {
                    // Blocks the calling thread until the UI thread has run the operation.
                    return dispatcher.Invoke(operation);
                }
            }

            // A null operation gives default(T), for example MessageBoxResult.None.
            return default(T);
        }

        /// <summary>
        /// Checks if invoke is required and invokes it.
        /// </summary>
        /// <param name="dispatcher">Target Dispatcher</param>
        /// <param name="operation">Operation to invoke</param>
        public static void InvokeIfRequired(this Dispatcher dispatcher, Action operation)
        {
            if (operation != null)
            {
                if (dispatcher.CheckAccess())
                {
                    operation();
                }
                else
                {
                    dispatcher.Invoke(operation);
                }
            }
        }

        /// <summary>
        ///     Waits or frees the main window from beeing clicked.
        /// </summary>
        /// <param name="isWait">Indicates if waiting cursor should be locked, otherwise normal window cursor will be locked.</param>
        public static void WaitAndLockMainWindow(bool isWait, bool includeActiveWindow = false)
        {
            // Invoke runs synchronously even when already on the UI thread, so this is safe to
            // call from any thread.
            Application.Current.Dispatcher.Invoke(() =>
            {
                if(Application.Current.MainWindow != null) {
                    Application.Current.MainWindow.IsEnabled = !isWait;
                    Application.Current.MainWindow.Focusable = !isWait;
                }

                if (includeActiveWindow)
                {

                    // SingleOrDefault throws if more than one window reports IsActive.
                    var activeWindow = Application.Current.Windows.OfType<Window>().SingleOrDefault(x => x.IsActive);

                    if (activeWindow != null)
                    {
                        activeWindow.IsEnabled = !isWait;
                        activeWindow.Focusable = !isWait;
                    }
                }

                

                // A null override restores each control's own cursor.
                Mouse.OverrideCursor = isWait ? Cursors.Wait : null;
            });
        }

        /// <summary>
        /// Runs func on a worker thread and shows busy state around it. If func throws, the busy
        /// indicator is still switched off and the exception is held in the returned task.
        /// </summary>
        public static Task ExecuteOperationAsTask(Func<OperationResult> func, string loadingBarText = null, bool showSuccess = false)
        {
            return Task.Factory.StartNew(() =>
            {
                var result = RunWithBusyIndicator(func, loadingBarText);

                // Failures always show an error box; successes show one only when showSuccess is
                // set.
                result.ValidateOperationResult(showSuccess);
            });
        }
        
        
        public static Task ExecuteOperationAsTaskWithConfirmation(Func<OperationResult> func, string confirmText, bool showSuccess = true, MessageBoxImage messageBoxImage = MessageBoxImage.Question, string loadingBarText = null)
        {
            return Task.Factory.StartNew(() =>
            {
                var result = false;

                // The result is read right after Send returns, so this depends on the receiver
                // running the action synchronously. If the action has not run, result stays false
                // and nothing happens.
                Messenger.Default.Send(new ModifyMainWindow(window => result = MessageBox.Show(window, confirmText, "Bestätigen", MessageBoxButton.YesNo, messageBoxImage, MessageBoxResult.Yes) == MessageBoxResult.Yes));

                // A "No" answer ends the task without showing any busy state or message.
                if (!result) return;

                var funcResult = RunWithBusyIndicator(func, loadingBarText);

                funcResult.ValidateOperationResult(showSuccess);
            });
        }
        
        /// <summary>
        /// Shows the busy indicator while func runs and switches it off even when func throws.
        /// </summary>
        private static OperationResult RunWithBusyIndicator(Func<OperationResult> func, string loadingBarText)
        {
            Messenger.Default.Send(new BusyIndicator(true) { Text = loadingBarText });
            try
            {
                return func();
            }
            finally
            {
                Messenger.Default.Send(new BusyIndicator(false));
            }
        }

        #endregion

    }
}
