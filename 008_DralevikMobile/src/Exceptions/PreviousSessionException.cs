/*
 * Exception that carries a given message and stack-trace string; StackTrace returns that stored
 * string instead of a runtime trace.
 */
using System;

namespace Dralevik.Mobile.Exceptions
{
    public class PreviousSessionException : Exception
    {
        string _stackTrace;
        
        public override string StackTrace => _stackTrace;

        public PreviousSessionException(string message, string stackTrace) : base(message)
        {
            _stackTrace = stackTrace;
        }
    }
}
