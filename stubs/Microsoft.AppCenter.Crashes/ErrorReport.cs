// Stand-in for Microsoft.AppCenter.Crashes: the report of a crash recorded in an earlier run.
using System;

namespace Microsoft.AppCenter.Crashes
{
    /// <summary>
    /// This report carries fewer fields than the real one, which also gives the app's start time
    /// and the device.
    /// </summary>
    public class ErrorReport
    {
        public ErrorReport(string id, DateTimeOffset appErrorTime, string stackTrace, AndroidErrorDetails androidDetails)
        {
            Id = id;
            AppErrorTime = appErrorTime;
            StackTrace = stackTrace;
            AndroidDetails = androidDetails;
        }

        public string Id { get; }

        public DateTimeOffset AppErrorTime { get; }

        public string StackTrace { get; }

        public AndroidErrorDetails AndroidDetails { get; }
    }

    public class AndroidErrorDetails
    {
        public AndroidErrorDetails(string threadName, string stackTrace)
        {
            ThreadName = threadName;
            StackTrace = stackTrace;
        }

        public string ThreadName { get; }

        public string StackTrace { get; }
    }

    public class FailedToSendErrorReportEventArgs : EventArgs
    {
        public FailedToSendErrorReportEventArgs(ErrorReport report, object exception)
        {
            Report = report;
            Exception = exception;
        }

        public ErrorReport Report { get; }

        public object Exception { get; }
    }
}
