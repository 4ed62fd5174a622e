/*
 * Message that wraps an already built Window for a receiver to handle.
 */
using System.Windows;

namespace IISFtpManager.Model
{
    public class OpenWindowAsDialog
    {
        public OpenWindowAsDialog(Window window)
        {
            Window = window;
        }

        public Window Window { get; set; }
    }
}
