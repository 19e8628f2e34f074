// The launcher: starts the app's Android head (009) as Android starts it, with the stand-in Android host.
// Its thread becomes the app's main thread: it creates the Application and the activity an intent is
// for, runs their lifecycle and then the main-thread queue. It prints the page shown as it changes and
// any unhandled exception, and stops on Ctrl-C or when its input closes. The app's data (settings,
// preferences, database) live in one folder, kept between runs.
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Environment = System.Environment;

namespace Launcher
{
    internal static class Program
    {
        private const string APP_ASSEMBLY = "Dralevik.Mobile.Droid";
        private const string DATA_VARIABLE = "DRALEVIK_APP_DATA";
        private const string BACKEND_VARIABLE = "DRALEVIK_BACKEND_URL";
        private const int STOP_TIMEOUT_MS = 10000;

        private const string USAGE =
            "usage: Launcher [--data <folder>] [--view <uri> | --send <text> | --notification <payload> [--notification-id <id>] [--action-identifier <id>]]\n" +
            "  --data <folder>            the app's data folder (default: $" + DATA_VARIABLE + ", else the per-user app-data folder's Dralevik.Mobile)\n" +
            "  --view <uri>               start with a VIEW intent for the URI (a deep link, karma://...)\n" +
            "  --send <text>              start with a SEND text/plain intent (sharing the text to the app)\n" +
            "  --notification <payload>   start with the intent a notification tap carries (extras payload, notificationId, actionIdentifier)\n" +
            "The app reaches the backend at $" + BACKEND_VARIABLE + " when it is set. Stops on Ctrl-C or when input closes.";

        private static readonly Output _output = new Output(Console.Out);
        private static int _stopRequested;

        private static int Main(string[] args)
        {
            if (!LaunchOptions.TryParse(args, out var options, out var error))
            {
                Console.Error.WriteLine(error);
                Console.Error.WriteLine(USAGE);
                return 2;
            }

            if (options.ShowHelp)
            {
                Console.WriteLine(USAGE);
                return 0;
            }

            var dataFolder = DataFolder(options.DataFolder);
            Environment.SetEnvironmentVariable(DATA_VARIABLE, dataFolder);
            Environment.SetEnvironmentVariable("ANDROID_DATA", dataFolder);
            _output.Line("data: " + dataFolder);
            _output.Line("backend: " + (Environment.GetEnvironmentVariable(BACKEND_VARIABLE) is string backend && backend.Length > 0 ? backend : "(the addresses in the code)"));

            AppDomain.CurrentDomain.UnhandledException += (s, e) => _output.Exception("unhandled exception", e.ExceptionObject as Exception);
            TaskScheduler.UnobservedTaskException += (s, e) =>
            {
                _output.Exception("unobserved task exception", e.Exception);
                e.SetObserved();
            };

            Looper.PrepareMainLooper();
            var mainLooper = Looper.MainLooper;
            var host = new AppHost(AppPackage.Load(APP_ASSEMBLY), _output);

            new Handler(mainLooper).Post(() => host.Start(options.CreateIntent));

            Console.CancelKeyPress += (s, e) =>
            {
                e.Cancel = true;
                RequestStop(host, mainLooper);
            };
            new Thread(() =>
            {
                while (Console.In.ReadLine() != null)
                {
                }

                RequestStop(host, mainLooper);
            })
            {
                IsBackground = true,
                Name = "stdin",
            }.Start();

            // Work that throws on the main thread is reported and the queue goes on.
            while (true)
            {
                try
                {
                    Looper.Loop();
                    break;
                }
                catch (Exception ex)
                {
                    _output.Exception("unhandled exception", ex);
                }
            }

            _output.Line("stopped");
            return 0;
        }

        private static string DataFolder(string option)
        {
            var folder = option;
            if (string.IsNullOrEmpty(folder))
            {
                folder = Environment.GetEnvironmentVariable(DATA_VARIABLE);
            }

            if (string.IsNullOrEmpty(folder))
            {
                var appData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                folder = Path.Combine(string.IsNullOrEmpty(appData) ? Path.GetTempPath() : appData, "Dralevik.Mobile");
            }

            folder = Path.GetFullPath(folder);
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>Closes the app's activities on the main thread, then ends the queue; a main thread that doesn't get there in time is left.</summary>
        private static void RequestStop(AppHost host, Looper mainLooper)
        {
            if (Interlocked.Exchange(ref _stopRequested, 1) == 1)
            {
                return;
            }

            _output.Line("stopping");
            new Handler(mainLooper).Post(() =>
            {
                try
                {
                    host.Stop();
                }
                finally
                {
                    mainLooper.Quit();
                }
            });

            new Thread(() =>
            {
                Thread.Sleep(STOP_TIMEOUT_MS);
                _output.Line("the main thread did not stop within " + (STOP_TIMEOUT_MS / 1000) + " s; exiting");
                Environment.Exit(3);
            })
            {
                IsBackground = true,
                Name = "stop-timeout",
            }.Start();
        }
    }
}
