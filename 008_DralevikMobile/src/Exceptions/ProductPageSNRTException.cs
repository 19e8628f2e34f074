/*
 * Declares an exception type that can be constructed from a message alone or from a message plus
 * its causing inner exception.
 */
using System;

namespace Dralevik.Mobile.Exceptions
{
    public class ProductPageSNRTException : Exception
    {
        public ProductPageSNRTException(string message) : base(message)
        {
        }

        public ProductPageSNRTException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
