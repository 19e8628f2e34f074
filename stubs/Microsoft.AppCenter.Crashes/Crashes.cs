// Stand-in for Microsoft.AppCenter.Crashes: once App Center has started Crashes, an unhandled exception is
// recorded in crash.txt and an OutOfMemoryException in memory-warning.txt (App Center stand-in folder). The
// next start reads and clears them: only then do HasCrashedInLastSessionAsync and
// HasReceivedMemoryWarningInLastSessionAsync answer true. With no App Center service to send the crash
// report to, its sending fails and FailedToSendErrorReport is raised (to the handlers present, or to the
// first one added later).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Microsoft.AppCenter.Crashes
{
    public delegate void FailedToSendErrorReportEventHandler(object sender, FailedToSendErrorReportEventArgs e);

    public static class Crashes
    {
        private const string CRASH_FILE = "crash.txt";
        private const string MEMORY_WARNING_FILE = "memory-warning.txt";

        private static readonly object Sync = new object();
        private static FailedToSendErrorReportEventHandler _failedToSendErrorReport;
        private static FailedToSendErrorReportEventArgs _unreportedFailure;
        private static ErrorReport _lastSessionCrashReport;
        private static bool _hadMemoryWarningInLastSession;
        private static bool _memoryWarningRecorded;

        public static event FailedToSendErrorReportEventHandler FailedToSendErrorReport
        {
            // Unlike the App Center SDK, which raises this event only to handlers already present
            // when sending fails, this stub holds a failure from startup. It hands that failure to
            // the first handler added, then clears it.
            add
            {
                FailedToSendErrorReportEventArgs failure;
                lock (Sync)
                {
                    _failedToSendErrorReport += value;
                    failure = _unreportedFailure;
                    _unreportedFailure = null;
                }

                if (failure != null)
                {
                    value?.Invoke(null, failure);
                }
            }
            remove
            {
                lock (Sync)
                {
                    _failedToSendErrorReport -= value;
                }
            }
        }

        public static Task<bool> HasCrashedInLastSessionAsync()
        {
            return Task.FromResult(_lastSessionCrashReport != null);
        }

        public static Task<bool> HasReceivedMemoryWarningInLastSessionAsync()
        {
            return Task.FromResult(_hadMemoryWarningInLastSession);
        }

        public static void TrackError(Exception exception, IDictionary<string, string> properties = null, params ErrorAttachmentLog[] attachments)
        {
            if (!AppCenter.IsStarted(typeof(Crashes)) || exception == null)
            {
                return;
            }

            string values = properties == null
                ? string.Empty
                : string.Join("&", properties.Select(pair => $"{pair.Key}={pair.Value}"));
            AppCenter.WriteLog("error", $"{exception.GetType().FullName}: {exception.Message}\t{values}\t{exception.StackTrace}");

            foreach (ErrorAttachmentLog attachment in attachments ?? new ErrorAttachmentLog[0])
            {
                AppCenter.WriteLog("attachment", $"{attachment.FileName}\t{attachment.ContentType}\t{Convert.ToBase64String(attachment.Data)}");
            }
        }

        private static void OnStarted()
        {
            string folder = AppCenter.StorageFolder;
            string crashPath = Path.Combine(folder, CRASH_FILE);
            string memoryWarningPath = Path.Combine(folder, MEMORY_WARNING_FILE);

            if (File.Exists(crashPath))
            {
                string[] lines = File.ReadAllLines(crashPath);
                File.Delete(crashPath);

                DateTimeOffset.TryParse(lines.ElementAtOrDefault(1), out DateTimeOffset errorTime);
                string stackTrace = string.Join(Environment.NewLine, lines.Skip(2));
                _lastSessionCrashReport = new ErrorReport(Guid.NewGuid().ToString(), errorTime, stackTrace,
                                                          new AndroidErrorDetails(lines.ElementAtOrDefault(0), stackTrace));
                ReportSendingFailed(_lastSessionCrashReport);
            }

            if (File.Exists(memoryWarningPath))
            {
                File.Delete(memoryWarningPath);
                _hadMemoryWarningInLastSession = true;
            }

            AppDomain.CurrentDomain.UnhandledException += (sender, e) =>
            {
                Thread thread = Thread.CurrentThread;
                string threadName = string.IsNullOrEmpty(thread.Name) ? $"Thread-{thread.ManagedThreadId}" : thread.Name;
                File.WriteAllText(crashPath, $"{threadName}{Environment.NewLine}{DateTimeOffset.UtcNow:o}{Environment.NewLine}{e.ExceptionObject}");
            };

            // The real SDK takes memory warnings from the operating system's low-memory signals.
            // Here the first OutOfMemoryException thrown sets the warning, even one that is later
            // caught.
            AppDomain.CurrentDomain.FirstChanceException += (sender, e) =>
            {
                if (e.Exception is OutOfMemoryException && !_memoryWarningRecorded)
                {
                    _memoryWarningRecorded = true;
                    File.WriteAllText(memoryWarningPath, $"{DateTimeOffset.UtcNow:o}");
                }
            };
        }

        private static void ReportSendingFailed(ErrorReport report)
        {
            // Sending always fails here. The real SDK uploads the crash report to App Center.
            var failure = new FailedToSendErrorReportEventArgs(report, new InvalidOperationException("No App Center service is reachable to send the crash report to."));

            FailedToSendErrorReportEventHandler handlers;
            lock (Sync)
            {
                handlers = _failedToSendErrorReport;
                if (handlers == null)
                {
                    _unreportedFailure = failure;
                }
            }

            handlers?.Invoke(null, failure);
        }
    }
}
