/*
 * Message carrying an action that a receiver runs with the main window as its argument.
 */
using System;
using System.Windows;

namespace IISFtpManager.Model
{
    public class ModifyMainWindow
    {
        public ModifyMainWindow(Action<Window> action)
        {
            Action = action;
        }

        public Action<Window> Action { get; set; }
    }
}
