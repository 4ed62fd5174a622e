/*
 * Runs an action as a task and pumps a nested dispatcher frame until the task ends, so the UI
 * stays responsive; Wait then rethrows any failure.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace IISFtpManager.Helper
{
    public static class TaskFactoryExtensions
    {
        public static void ExecuteAndWaitNonBlocking(this TaskFactory taskFactory, Action action)
        {
            var task = taskFactory.StartNew(action);
            var nestedFrame = new DispatcherFrame();
            task.ContinueWith(_ => nestedFrame.Continue = false);
            Dispatcher.PushFrame(nestedFrame);
            task.Wait();
        }
    }
}
