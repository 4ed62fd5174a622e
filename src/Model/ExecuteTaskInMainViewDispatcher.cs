/*
 * Pairs an action with a UseBeginInvoke flag, which defaults to false; the receiver decides how
 * both are applied.
 */
using System;

namespace IISFtpManager.Model
{
    public class ExecuteTaskInMainViewDispatcher
    {
        public ExecuteTaskInMainViewDispatcher(Action action, bool useBeginInvoke = false)
        {
            Action = action;
            UseBeginInvoke = useBeginInvoke;
        }

        public Action Action { get; set; }
        public bool UseBeginInvoke { get; set; }
    }
}
