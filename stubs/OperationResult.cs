// Stand-in for EasDataTransfer.DTO.Common.OperationResult (an outside library that no package
// registry serves): the result of an operation, successful or not, with its message.
using System;

namespace EasDataTransfer.DTO.Common
{
    public class OperationResult
    {
        public OperationResult() : this(true, null)
        {
        }

        public OperationResult(string message) : this(true, message)
        {
        }

        public OperationResult(bool successful, string message)
        {
            Successful = successful;
            ShortMessage = message;
        }

        public OperationResult(Exception exception) : this(false, exception.Message)
        {
        }

        public bool Successful { get; }
        public string ShortMessage { get; }

        public override string ToString() => ShortMessage;
    }
}
