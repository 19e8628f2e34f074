/*
 * Declares an exception type that can be built from a message alone or from a message and the
 * exception that caused it.
 */
using System;

namespace Dralevik.Mobile.Exceptions
{
    public class BackendException : Exception
    {
        public BackendException(string message) : base(message)
        {
        }

        public BackendException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
