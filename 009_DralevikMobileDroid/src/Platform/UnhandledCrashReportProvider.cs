/*
 * Reads a crash report saved as JSON in MainActivity's SharedPreferences under
 * "ErrorSendReportKey" and maps it to SessionErrorDetails. The thread name becomes the Reason, the
 * fixed "android" becomes the ExceptionName, and the stack trace is copied over. It returns null
 * when nothing is stored. Reading doesn't remove the entry; Clear does, and Apply writes that
 * change asynchronously.
 */
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces.Platform;
using Dralevik.Mobile.Models;

namespace Dralevik.Mobile.Droid.Platform
{
    public class UnhandledCrashReportProvider : IUnhandledCrashReportProvider
    {
        public SessionErrorDetails NotHandledSessionErrorDetails()
        {
            var jsonCrashes = MainActivity.Instance.SharedPreferences.GetString("ErrorSendReportKey", string.Empty);

            if (!string.IsNullOrEmpty(jsonCrashes))
            {
                // Only the thread name and stack trace of the deserialized details are used.
                var crashInformation = JsonConvert.DeserializeObject<AndroidErrorDetails>(jsonCrashes);

                var exceptionInfo = new SessionErrorDetails
                {
                    Reason = crashInformation.ThreadName,
                    ExceptionName = "android",
                    Stacktrace = crashInformation.StackTrace
                };

                return exceptionInfo;
            }

            return null;
        }

        public void Clear()
        {
            MainActivity.Instance.SharedPreferences.Edit().Remove("ErrorSendReportKey").Apply();
        }
    }
}
