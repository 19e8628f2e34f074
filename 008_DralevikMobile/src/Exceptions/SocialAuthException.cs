/*
 * Declares an exception type that can be created without arguments, with a message, or with a
 * message and the inner exception that caused it.
 */
using System;
namespace Dralevik.Mobile.Exceptions
{
    public class SocialAuthException : Exception
    {
        public SocialAuthException()
        {
        }

        public SocialAuthException(string message) : base(message)
        {
        }

        public SocialAuthException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
