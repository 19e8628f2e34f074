// Stand-in for Mono.Android's Android.OS main-thread machinery: one Looper whose queue runs posted
// work in order (delayed work when due). A host makes its thread the main thread with
// Looper.PrepareMainLooper() and pumps with Looper.Loop(); without that the main looper runs on a
// thread of its own. The main thread gets a SynchronizationContext that posts to the queue.
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Runtime;

namespace Android.OS
{
    public sealed class Looper : Java.Lang.Object
    {
        private static readonly object _mainLock = new object();
        private static volatile Looper _mainLooper;

        [ThreadStatic]
        private static Looper _threadLooper;

        private readonly object _lock = new object();
        private readonly List<(DateTime Due, long Order, Action Work)> _queue = new List<(DateTime, long, Action)>();
        private long _order;
        private bool _quitting;
        private bool _quitSafely;

        private Looper(Java.Lang.Thread thread)
        {
            Thread = thread;
        }

        public Java.Lang.Thread Thread { get; }

        internal bool IsCurrentThread => Thread.Managed == System.Threading.Thread.CurrentThread;

        public static Looper MainLooper
        {
            get
            {
                lock (_mainLock)
                {
                    // With no main looper yet, this starts a background thread named main that
                    // prepares it and loops, and waits until it is ready; Android's getMainLooper
                    // never starts a thread.
                    if (_mainLooper == null)
                    {
                        var ready = new ManualResetEventSlim();
                        var thread = new System.Threading.Thread(() =>
                        {
                            PrepareMainLooperCore();
                            ready.Set();
                            Loop();
                        })
                        {
                            IsBackground = true,
                            Name = "main",
                        };
                        thread.Start();
                        ready.Wait();
                    }

                    return _mainLooper;
                }
            }
        }

        public static Looper MyLooper() => _threadLooper;

        public static void Prepare()
        {
            // A second call on the same thread keeps the looper it has; Android's Looper.prepare
            // throws when the thread already has one.
            if (_threadLooper == null)
            {
                _threadLooper = new Looper(new Java.Lang.Thread(System.Threading.Thread.CurrentThread));
            }
        }

        public static void PrepareMainLooper()
        {
            lock (_mainLock)
            {
                PrepareMainLooperCore();
            }
        }

        private static void PrepareMainLooperCore()
        {
            Prepare();
            _mainLooper = _threadLooper;
            SynchronizationContext.SetSynchronizationContext(new LooperSynchronizationContext(_mainLooper));
        }

        /// <summary>
        /// Runs this thread's queue until Quit (at once) or QuitSafely (once nothing due is left).
        /// </summary>
        public static void Loop()
        {
            var looper = _threadLooper ?? throw new InvalidOperationException("No Looper; Looper.Prepare() wasn't called on this thread.");
            while (true)
            {
                Action work = null;
                lock (looper._lock)
                {
                    while (work == null)
                    {
                        if (looper._quitting && (!looper._quitSafely || !looper.HasDueWork()))
                        {
                            // The quit flag is cleared, so Loop can run again and later work is
                            // still queued; on Android a looper that has quit stays quit and drops
                            // new messages.
                            looper._quitting = false;
                            return;
                        }

                        if (looper.HasDueWork())
                        {
                            work = looper._queue[0].Work;
                            looper._queue.RemoveAt(0);
                        }
                        else
                        {
                            var wait = looper._queue.Count == 0 ? Timeout.InfiniteTimeSpan : looper._queue[0].Due - DateTime.UtcNow;
                            if (wait != Timeout.InfiniteTimeSpan && wait < TimeSpan.Zero)
                            {
                                wait = TimeSpan.Zero;
                            }

                            Monitor.Wait(looper._lock, wait);
                        }
                    }
                }

                work();
            }
        }

        public void Quit()
        {
            lock (_lock)
            {
                _quitting = true;
                _quitSafely = false;
                Monitor.PulseAll(_lock);
            }
        }

        public void QuitSafely()
        {
            lock (_lock)
            {
                _quitting = true;
                _quitSafely = true;
                Monitor.PulseAll(_lock);
            }
        }

        internal void Enqueue(Action work, TimeSpan delay)
        {
            lock (_lock)
            {
                var item = (DateTime.UtcNow + (delay < TimeSpan.Zero ? TimeSpan.Zero : delay), _order++, work);
                var index = _queue.FindIndex(q => q.Due > item.Item1);
                _queue.Insert(index < 0 ? _queue.Count : index, item);
                Monitor.PulseAll(_lock);
            }
        }

        internal void Remove(Action work)
        {
            lock (_lock)
            {
                _queue.RemoveAll(q => q.Work == work);
            }
        }

        private bool HasDueWork() => _queue.Count > 0 && _queue[0].Due <= DateTime.UtcNow;

        private sealed class LooperSynchronizationContext : SynchronizationContext
        {
            private readonly Looper _looper;

            public LooperSynchronizationContext(Looper looper)
            {
                _looper = looper;
            }

            public override void Post(SendOrPostCallback d, object state) => _looper.Enqueue(() => d(state), TimeSpan.Zero);

            public override void Send(SendOrPostCallback d, object state)
            {
                if (_looper.IsCurrentThread)
                {
                    d(state);
                    return;
                }

                using (var done = new ManualResetEventSlim())
                {
                    _looper.Enqueue(() =>
                    {
                        try
                        {
                            d(state);
                        }
                        finally
                        {
                            done.Set();
                        }
                    }, TimeSpan.Zero);
                    done.Wait();
                }
            }

            public override SynchronizationContext CreateCopy() => this;
        }
    }

    public class Handler : Java.Lang.Object
    {
        private readonly Looper _looper;

        /// <summary>
        /// On a thread with no looper this falls back to the main looper; Android's parameterless
        /// Handler throws there instead.
        /// </summary>
        public Handler() : this(Looper.MyLooper() ?? Looper.MainLooper)
        {
        }

        public Handler(Looper looper)
        {
            _looper = looper;
        }

        public Looper Looper => _looper;

        public bool Post(Action action)
        {
            _looper.Enqueue(action, TimeSpan.Zero);
            return true;
        }

        public bool Post(Java.Lang.IRunnable r)
        {
            _looper.Enqueue(r.Run, TimeSpan.Zero);
            return true;
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            _looper.Enqueue(action, TimeSpan.FromMilliseconds(delayMillis));
            return true;
        }

        public bool PostDelayed(Java.Lang.IRunnable r, long delayMillis)
        {
            _looper.Enqueue(r.Run, TimeSpan.FromMilliseconds(delayMillis));
            return true;
        }
    }
}

namespace Java.Lang
{
    public sealed class Thread : Object
    {
        internal Thread(System.Threading.Thread managed)
        {
            Managed = managed;
        }

        internal System.Threading.Thread Managed { get; }

        public static Thread CurrentThread() => new Thread(System.Threading.Thread.CurrentThread);

        public override bool Equals(object obj) => obj is Thread other && other.Managed == Managed;

        public override int GetHashCode() => Managed.GetHashCode();
    }
}
