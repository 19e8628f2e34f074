/*
 * Declares a method returning SessionErrorDetails and a parameterless Clear method.
 */
using Dralevik.Mobile.Models;

namespace Dralevik.Mobile.Interfaces.Platform
{
    public interface IUnhandledCrashReportProvider
    {
        SessionErrorDetails NotHandledSessionErrorDetails();

        void Clear();
    }
}
