/*
 * Runs the backend replacement as a child dotnet process on a port the operating system picks.
 * Start launches it lazily, on the first read of Url, and blocks until the server's health check
 * succeeds. Until then it streams the process's stdout and stderr into a log that is guarded by a
 * lock. If the process exits first, or three minutes pass, Start throws and includes that log in
 * the message. Pause, Resume and Dispose all act on the process that Start created, so Url must
 * have been read before them; Dispose kills the whole process tree.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Dralevik.Mobile.Tests
{
    /// <summary>
    /// Runs the backend replacement (stubs/Server) on a free loopback port for the tests that share
    /// it, from their first use of Url, and stops it after them. Url is what DRALEVIK_BACKEND_URL takes.
    /// </summary>
    public sealed class BackendServerFixture : IDisposable
    {
        /// <summary>
        /// Bounds the whole polling loop in WaitUntilAnswering, not any single request.
        /// </summary>
        private static readonly TimeSpan StartTimeout = TimeSpan.FromMinutes(3);

        /// <summary>
        /// With ExecutionAndPublication, Start runs at most once even when several tests read Url
        /// at the same time. Any exception Start throws is cached, so later reads of Url rethrow it
        /// instead of starting a second server.
        /// </summary>
        private readonly Lazy<string> _url;
        /// <summary>
        /// The process's output threads write to this builder and Log reads it, so every access
        /// takes a lock on the builder itself.
        /// </summary>
        private readonly StringBuilder _log = new StringBuilder();

        /// <summary>
        /// Start sets this field and Dispose clears it; Signal uses it without a null check.
        /// </summary>
        private Process _process;

        public BackendServerFixture()
        {
            _url = new Lazy<string>(Start, LazyThreadSafetyMode.ExecutionAndPublication);
        }

        /// <summary>The server's address; the first use starts it.</summary>
        public string Url => _url.Value;

        /// <summary>What the server printed so far.</summary>
        public string Log
        {
            get
            {
                lock (_log)
                {
                    return _log.ToString();
                }
            }
        }

        /// <summary>Keeps the server from answering, as a stalled network does, until Resume.</summary>
        public void Pause() => Signal("STOP");

        /// <summary>
        /// Sends SIGCONT to undo Pause. Like Pause, it needs Url to have been read first, because
        /// Signal reads _process.
        /// </summary>
        public void Resume() => Signal("CONT");

        private void Signal(string signal)
        {
            // The server is the child that "dotnet run" started; no other process is signalled.
            using var kill = Process.Start("pkill", new[] { "-" + signal, "-P", _process.Id.ToString() });
            // Waits for pkill to exit, so the signal has been sent before the test continues.
            kill.WaitForExit();
        }

        public void Dispose()
        {
            // Taking and clearing the field first means a second Dispose returns at once,
            // including the one WaitUntilAnswering makes on timeout.
            var process = _process;
            _process = null;
            if (process == null)
            {
                return;
            }

            if (!process.HasExited)
            {
                // Killing the entire tree reaches the server, which runs as a child of the dotnet
                // run process; the wait for it to exit is capped at ten seconds.
                process.Kill(entireProcessTree: true);
                process.WaitForExit(10000);
            }

            process.Dispose();
        }

        /// <summary>The folder holding Dralevik.sln, above the test's own folder.</summary>
        public static string FindRepositoryRoot()
        {
            // Walks up from the test binaries' folder, one parent at a time, until a folder
            // contains Dralevik.sln; if it passes the file-system root without finding one, it
            // throws.
            for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            {
                if (File.Exists(Path.Combine(dir.FullName, "Dralevik.sln")))
                {
                    return dir.FullName;
                }
            }

            throw new InvalidOperationException("Dralevik.sln not found above " + AppContext.BaseDirectory);
        }

        private static int FreeLoopbackPort()
        {
            // Binding to port 0 lets the operating system choose an unused port, such as 54321.
            // The listener is stopped at once, so the server can bind that port itself.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                return ((IPEndPoint)listener.LocalEndpoint).Port;
            }
            finally
            {
                listener.Stop();
            }
        }

        private string Start()
        {
            var root = FindRepositoryRoot();
            var url = "http://127.0.0.1:" + FreeLoopbackPort();

            // Output must be redirected for the asynchronous line reading started below, and
            // redirection requires UseShellExecute to be off.
            var start = new ProcessStartInfo("dotnet")
            {
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                WorkingDirectory = root,
            };
            // --no-build runs the server that is already built, and the arguments after -- go to
            // the server, telling it to listen on the chosen URL. ArgumentList passes each
            // argument separately, with no quoting needed.
            foreach (var arg in new[] { "run", "--no-build", "--project", Path.Combine(root, "stubs", "Server", "Server.csproj"), "--no-launch-profile", "--", "--urls", url })
            {
                start.ArgumentList.Add(arg);
            }

            _process = new Process { StartInfo = start };
            // Both streams feed the same log, in the order their lines arrive.
            _process.OutputDataReceived += (s, e) => Append(e.Data);
            _process.ErrorDataReceived += (s, e) => Append(e.Data);
            _process.Start();
            // Line reading starts only after the process has started; until it does, nothing
            // drains the redirected output.
            _process.BeginOutputReadLine();
            _process.BeginErrorReadLine();

            // Url is returned only once the server answers, so callers always receive a server
            // that is up.
            WaitUntilAnswering(url);
            return url;
        }

        private void Append(string line)
        {
            // A null line marks the end of a stream, and nothing is added for it.
            if (line == null)
            {
                return;
            }

            lock (_log)
            {
                _log.AppendLine(line);
            }
        }

        private void WaitUntilAnswering(string url)
        {
            // Each health-check request gives up after five seconds, well inside the three-minute
            // deadline.
            using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) })
            {
                var deadline = DateTime.UtcNow + StartTimeout;
                while (DateTime.UtcNow < deadline)
                {
                    // A server that has exited is reported at once, together with its output,
                    // instead of being polled until the deadline.
                    if (_process.HasExited)
                    {
                        throw new InvalidOperationException("The backend replacement stopped before answering:\n" + Log);
                    }

                    try
                    {
                        // .Result blocks this thread and wraps connection errors and request
                        // timeouts in an AggregateException, which the catch below treats as "not
                        // ready yet".
                        using (var response = client.GetAsync(url + "/api/v2/health_check").Result)
                        {
                            // A non-success status also counts as not ready, and the request is
                            // retried.
                            if (response.IsSuccessStatusCode)
                            {
                                return;
                            }
                        }
                    }
                    catch (AggregateException)
                    {
                    }

                    // Polls every quarter of a second.
                    Thread.Sleep(250);
                }
            }

            // The process is killed before the timeout is reported, so a server that never
            // answered does not outlive the fixture.
            Dispose();
            throw new TimeoutException("The backend replacement did not answer at " + url + " within " + StartTimeout + ":\n" + Log);
        }
    }
}
