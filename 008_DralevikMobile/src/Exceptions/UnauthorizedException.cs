using System;

namespace Dralevik.Mobile.Exceptions
{
    /// <summary>
    /// Exception when user not authorized
    /// </summary>
    public class UnauthorizedException : Exception
    {
        /// <summary>
        /// Carries no message; callers identify it by its type.
        /// </summary>
        public UnauthorizedException()
        {
            
        }
    }
}
