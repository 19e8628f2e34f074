using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace Dralevik.Mobile.Tests.Launcher
{
    /// <summary>
    /// The program started through the launcher (stubs/Launcher, built next to the tests), as a child
    /// process with its own data folder, pointed at the backend replacement. Its printed lines are
    /// collected; closing its input stops it.
    /// </summary>
    public sealed class LauncherProcess : IDisposable
    {
        private static readonly TimeSpan StopTimeout = TimeSpan.FromSeconds(20);

        private readonly Process _process;
        private readonly List<string> _lines = new List<string>();

        public LauncherProcess(string dataFolder, string backendUrl, params string[] intentArgs)
        {
            var launcher = Path.Combine(AppContext.BaseDirectory, "Launcher.dll");
            if (!File.Exists(launcher))
            {
                throw new FileNotFoundException("The launcher is not built next to the tests.", launcher);
            }

            var start = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            foreach (var arg in new[] { launcher, "--data", dataFolder }.Concat(intentArgs))
            {
                start.ArgumentList.Add(arg);
            }

            start.Environment["DRALEVIK_BACKEND_URL"] = backendUrl;

            _process = new Process { StartInfo = start };
            _process.OutputDataReceived += (s, e) => Append(e.Data);
            _process.ErrorDataReceived += (s, e) => Append(e.Data);
            _process.Start();
            _process.BeginOutputReadLine();
            _process.BeginErrorReadLine();
        }

        /// <summary>Everything printed so far, one line each.</summary>
        public string Output
        {
            get
            {
                lock (_lines)
                {
                    return string.Join(Environment.NewLine, _lines);
                }
            }
        }

        /// <summary>The first printed line that matches, waiting for it; null when none came in time or the launcher ended.</summary>
        public string WaitForLine(Func<string, bool> match, TimeSpan timeout)
        {
            var deadline = DateTime.UtcNow + timeout;
            lock (_lines)
            {
                while (true)
                {
                    var line = _lines.FirstOrDefault(match);
                    var left = deadline - DateTime.UtcNow;
                    if (line != null || left <= TimeSpan.Zero || _process.HasExited)
                    {
                        return line ?? _lines.FirstOrDefault(match);
                    }

                    Monitor.Wait(_lines, left < TimeSpan.FromSeconds(1) ? left : TimeSpan.FromSeconds(1));
                }
            }
        }

        /// <summary>Closes the launcher's input, which stops it, and waits for it to end.</summary>
        public int Stop()
        {
            if (!_process.HasExited)
            {
                _process.StandardInput.Close();
                if (!_process.WaitForExit((int)StopTimeout.TotalMilliseconds))
                {
                    _process.Kill(entireProcessTree: true);
                }
            }

            _process.WaitForExit();
            return _process.ExitCode;
        }

        public void Dispose()
        {
            Stop();
            _process.Dispose();
        }

        private void Append(string line)
        {
            if (line == null)
            {
                return;
            }

            lock (_lines)
            {
                _lines.Add(line);
                Monitor.PulseAll(_lines);
            }
        }
    }
}
