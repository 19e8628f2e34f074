/*
 * Declares an exception type that carries either a message alone or a message together with the
 * exception that caused it.
 */
using System;

namespace Dralevik.Mobile.Exceptions
{
    public class ExtensionMemoryException : Exception
    {
        public ExtensionMemoryException(string message) : base(message)
        {
        }

        public ExtensionMemoryException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
