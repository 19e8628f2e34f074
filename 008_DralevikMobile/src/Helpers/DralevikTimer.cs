using System;
using System.Diagnostics;
using System.Threading;
using System.Timers;
using Timer = System.Threading.Timer;

namespace Dralevik.Mobile.Helpers
{
    /// <summary>
    /// Wraps System.Threading.Timer so it can be restarted after Dispose and, when built with
    /// needPause, paused and resumed.
    /// </summary>
    public class DralevikTimer : IDisposable
    {
        private Timer _timer;
        private bool _isDisposed;
        private readonly TimerCallback _callback;
        private readonly Stopwatch _stopwatch;
        private long _dueTime;
        private readonly bool _needPause;

        public string Id { get; }
        
        /// <summary>
        /// Starts at once; without a period it fires once. The stopwatch measures time since the start, for Resume.
        /// </summary>
        public DralevikTimer(TimerCallback callback, int dueTime, int period = Timeout.Infinite, bool needPause = false)
        {
            _dueTime = dueTime;
            _callback = callback;
            _needPause = needPause;
            _stopwatch = new Stopwatch();
            _timer = new Timer(_callback, null, dueTime, period);
            _stopwatch.Start();
        }

        /// <summary>
        /// Created idle (both times Infinite) and passes id as the callback state. Pause and Resume
        /// do nothing here because needPause is false and no stopwatch exists.
        /// </summary>
        public DralevikTimer(TimerCallback callback, string id = null)
        {
            _callback = callback;
            Id = id;
            _timer = new Timer(callback, id, Timeout.Infinite, Timeout.Infinite);
        }
        
        /// <summary>
        /// After Dispose, builds a fresh timer with null state, so the id passed to the second
        /// constructor is no longer given to the callback.
        /// </summary>
        public void Change(int dueTime, int period = Timeout.Infinite)
        {
            if (_isDisposed)
            {
                _timer = new Timer(_callback, null, dueTime, period);
                _isDisposed = false;
            }
            else
            {
                _timer?.Change(dueTime, period);
            }
        }

        public void Pause()
        {
            if (_needPause)
            {
                _stopwatch?.Stop();
                if (!_isDisposed)
                {
                    _timer?.Change(Timeout.Infinite, Timeout.Infinite);
                }
            }
        }

        public void Resume()
        {
            if (_needPause)
            {
                if (!_isDisposed)
                {
                    // Subtracts the time run since start or the last resume, e.g. due 5000 with
                    // 2000 elapsed resumes at 3000. Period 0 means one shot, so the original
                    // period is not restored. With no time left the timer has already fired, so it
                    // is not started again.
                    _dueTime = Math.Max(0L, _dueTime - (_stopwatch?.ElapsedMilliseconds ?? 0));
                    if (_dueTime > 0)
                    {
                        _timer?.Change(_dueTime, 0);
                    }
                }
                // Restarts so the next pause subtracts only the new stretch.
                _stopwatch?.Restart();
            }
        }
        
        public void Stop()
        {
            if (!_isDisposed)
            {
                _timer?.Change(Timeout.Infinite, Timeout.Infinite);
            }
            
            _stopwatch?.Reset();
        }

        /// <summary>
        /// Later calls to Change make a new timer.
        /// </summary>
        public void Dispose()
        {
            _isDisposed = true;
            _timer?.Dispose();
            _stopwatch?.Reset();
        }
    }
}
