// The launcher's printed lines: one whole line at a time, whichever thread writes.
using System;
using System.IO;

namespace Launcher
{
    internal sealed class Output
    {
        private readonly TextWriter _writer;
        private readonly object _lock = new object();

        public Output(TextWriter writer)
        {
            _writer = writer;
        }

        public void Line(string text)
        {
            lock (_lock)
            {
                _writer.WriteLine(text);
                _writer.Flush();
            }
        }

        public void Exception(string kind, Exception exception)
        {
            Line(kind + ": " + exception);
        }
    }
}
