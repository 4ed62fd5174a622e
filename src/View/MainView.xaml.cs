/*
 * Sets up the main ribbon window. It puts the assembly version, to three parts such as
 * major.minor.build, into the title. It also registers Messenger handlers, so other code can drive
 * this window without holding a reference to it. Busy-indicator, window-changing and
 * dispatcher-task messages run on this window's dispatcher. An OpenDialog message creates the
 * requested window type, shows it modally and writes its result back into the message for the
 * sender.
 */
using System;
using System.Reflection;
using System.Windows;
using Fluent;
using IISFtpManager.Helper;
using IISFtpManager.Model;
using GalaSoft.MvvmLight.Messaging;

namespace IISFtpManager.View
{
  public partial class MainWindow : RibbonWindow
  {
    public MainWindow()
    {
      this.InitializeComponent();

      // Title der MainView mit der Version füllen
      Title = $"IIS FTP Manager {Assembly.GetExecutingAssembly()?.GetName()?.Version?.ToString(3)}";

      #region Messenger Actions

      // An active message sets only the values it carries and leaves the rest as they were; a
      // CurrentValue switches the indicator to determinate progress.
      Messenger.Default.Register<BusyIndicator>(this, message =>
      {
        ThreadingHelper.InvokeIfRequired(Dispatcher, () =>
        {
          Wpf.BusyIndicatorEasy.BusyIndicator busyIndicator = this.MainWindowBusyIndicator;
          if (message.Active)
          {
            busyIndicator.IsBusy            = message.Active;
            busyIndicator.IsIndeterminate   = !message.CurrentValue.HasValue;

            if (message.CurrentValue.HasValue)
              busyIndicator.CurrentProgressValue = message.CurrentValue.Value;
            if (message.MinValue.HasValue)
              busyIndicator.MinValue = message.MinValue.Value;
            if (message.MaxValue.HasValue)
              busyIndicator.MaxValue = message.MaxValue.Value;

            if (message.Text != null)
              busyIndicator.BusyContent = message.Text;
          }
          else
          {
            // An inactive message resets every indicator value to its defaults (indeterminate,
            // range 0 to 100, generic text), so the next busy phase starts from them.
            busyIndicator.IsBusy              = false;
            busyIndicator.IsIndeterminate     = true;
            busyIndicator.CurrentProgressValue = 0;
            busyIndicator.MinValue            = 0;
            busyIndicator.MaxValue            = 100;
            busyIndicator.BusyContent         = "Arbeite..";
          }

        });
      });
      Messenger.Default.Register<OpenDialog>(this, message =>
      {
        if (message.View != null)
        {
          // The view type needs a parameterless constructor and must derive from Window, or the
          // creation or the cast throws.
          Window newView      = (Window)Activator.CreateInstance(message.View);
          newView.Owner       = this;
          newView.DataContext = message.ViewModel;
          // ShowDialog blocks until the dialog closes, and its nullable result is stored on the
          // message so the sender can read it.
          message.DialogResult = newView.ShowDialog();
        }
      });
      Messenger.Default.Register<ModifyMainWindow>(this, message =>
      {
        // The action receives this window, so the sender can change it on the UI thread.
        ThreadingHelper.InvokeIfRequired(Dispatcher, () => message.Action.Invoke(this));
      });
      Messenger.Default.Register<OpenWindowAsDialog>(this, message =>
      {
        ThreadingHelper.InvokeIfRequired(Dispatcher, () =>
        {
          message.Window.Owner = this;
          message.Window.ShowDialog();
        });
      });
      Messenger.Default.Register<ExecuteTaskInMainViewDispatcher>(this, message =>
      {
        // UseBeginInvoke queues the action on the dispatcher instead of waiting for it to finish.
        if (message.UseBeginInvoke)
          ThreadingHelper.BeginInvokeIfRequired(Dispatcher, message?.Action);
        else
          ThreadingHelper.InvokeIfRequired(Dispatcher, message?.Action);
      });
      #endregion
    }
  }
}
