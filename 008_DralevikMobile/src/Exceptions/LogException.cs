/*
 * Declares an exception type that can be raised with a message, optionally wrapping the inner
 * exception that caused it.
 */
using System;

namespace Dralevik.Mobile.Exceptions
{
    public class LogException : Exception
    {
        public LogException(string message) : base(message)
        {
        }

        public LogException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
