/*
 * Runs registered callbacks repeatedly at fixed intervals on one background thread created in the
 * constructor. ScheduleAsyncTask adds an entry under _syncObject and signals _resetEvent;
 * ScheduleTask wraps a synchronous function and forwards to it. The loop wakes on that signal or
 * after 60 seconds, snapshots the entries whose interval has elapsed, and awaits each in turn.
 * Nothing runs until IsRunning is set to true. The returned indices identify entries for
 * UnscheduleTask.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Log;

namespace Dralevik.Mobile.Services
{
    public class ScheduleService : IScheduleService
    {
        /// <summary>
        /// Static, so indices keep increasing across all instances in the process; it starts at 0
        /// and is incremented before use, which makes the first index 1.
        /// </summary>
        private static int _lastIndex;

        private bool _isRunning;
        public bool IsRunning
        {
            get => _isRunning;
            set
            {
                if (_isRunning != value)
                {
                    _isRunning = value;
                    // Only a false-to-true change sets the event, so due entries are checked at
                    // once instead of after up to 60 seconds; setting it to false just makes later
                    // wake-ups skip their work.
                    if (_isRunning)
                    {
                        _resetEvent.Set();
                    }
                }
            }
        }

        private readonly Thread _scheduleHandlerThread;
        private readonly AutoResetEvent _resetEvent;
        private readonly object _syncObject;

        /// <summary>
        /// Locked on _syncObject in every method that reads or changes the list.
        /// </summary>
        private readonly IList<ScheduleData> Schedules;

        public ScheduleService()
        {
            _resetEvent = new AutoResetEvent(false);
            _syncObject = new object();

            Schedules = new List<ScheduleData>();

            // A background thread does not keep the process alive; this one is started here and
            // its loop has no exit.
            _scheduleHandlerThread = new Thread(ScheduleHandlerLoop) { IsBackground = true };
            _scheduleHandlerThread.Start();
        }

        public int ScheduleTask(Func<bool> function,
            TimeSpan timeInterval,
            bool useRetries,
            bool shouldExecuteImmediately)
        {
            // The function still runs synchronously when the loop invokes the wrapper, so an
            // exception it throws reaches the catch in ExecuteFunctionAsync.
            Task<bool> functionAsync()
            {
                return Task.FromResult(function.Invoke());
            }

            return ScheduleAsyncTask(functionAsync, timeInterval, useRetries, shouldExecuteImmediately);
        }

        public int ScheduleAsyncTask(Func<Task<bool>> function,
            TimeSpan timeInterval,
            bool useRetries,
            bool shouldExecuteImmediately)
        {
            int index;

            lock (_syncObject)
            {
                _lastIndex++;
                index = _lastIndex;

                // DateTime.MinValue plus any ordinary interval is still before now, so the entry
                // is due on the next check; otherwise the first run waits one full interval.
                Schedules.Add(new ScheduleData(index)
                {
                    Function = function,
                    LastExecutionDateTime = shouldExecuteImmediately ? DateTime.MinValue : GetDateTime(),
                    TimeInterval = timeInterval,
                    UseRetries = useRetries
                });
            }

            // Wakes the loop so that an immediate entry is not held back by the 60-second wait;
            // while IsRunning is false, the loop still skips it.
            _resetEvent.Set();

            return index;
        }

        public bool UnscheduleTask(int index)
        {
            ScheduleData schedule = null;

            lock (_syncObject)
            {
                // Each index comes from the incremented counter, so at most one entry matches. An
                // entry removed after the loop took its snapshot can still run once in that pass.
                schedule = Schedules.SingleOrDefault(s => s.Index == index);
                if (schedule != null)
                {
                    Schedules.Remove(schedule);
                }
            }

            return schedule != null;
        }

        public void UnscheduleAllTasks()
        {
            lock (_syncObject)
            {
                // The counter is left alone, so indices are not reused after a clear.
                Schedules.Clear();
            }
        }

        private async void ScheduleHandlerLoop()
        {
            while (true)
            {
                // Without a signal, checks happen about once a minute, so an entry with a
                // 10-second interval runs roughly every 60 seconds.
                _resetEvent.WaitOne(60000);

                if (!IsRunning)
                {
                    continue;
                }

                IList<ScheduleData> schedules;

                lock (_syncObject)
                {
                    // The due test is last run plus interval at or before now. For example, a last
                    // run at 12:00:00 with a 30-second interval is due at any check from 12:00:30.
                    // The snapshot is copied inside the lock and executed outside it.
                    schedules = Schedules
                        .Where(s => s.LastExecutionDateTime.AddSeconds(s.TimeInterval.TotalSeconds) <= GetDateTime())
                        .ToList();
                }

                foreach (var schedule in schedules)
                {
                    // Entries run one after another, so a slow callback delays the rest of the
                    // pass.
                    await ExecuteFunctionAsync(schedule);
                }
            }
        }

        private async Task ExecuteFunctionAsync(ScheduleData schedule)
        {
            try
            {
                var result = await schedule.Function();

                // With retries, a false result leaves the timestamp unchanged, so the entry stays
                // due and runs again on the next wake-up; without retries, the timestamp advances
                // whatever the result.
                if ((schedule.UseRetries && result) || !schedule.UseRetries)
                {
                    schedule.LastExecutionDateTime = GetDateTime();
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged and the timestamp is left unchanged, so the entry is
                // retried on the next wake-up even when UseRetries is false.
                Logger.LogError("ScheduleService.ExecuteFunctionAsync: " + ex.Message);
            }
        }

        private DateTime GetDateTime()
        {
            // Both the stored times and the comparison time come from this method, which passes
            // the local time to the Truncate extension with one second of ticks.
            return DateTime.Now.Truncate(TimeSpan.TicksPerSecond);
        }

        private class ScheduleData
        {
            public int Index { get; }

            public Func<Task<bool>> Function { get; set; }

            public TimeSpan TimeInterval { get; set; }
            public DateTime LastExecutionDateTime { get; set; }
            public bool UseRetries { get; set; }

            public ScheduleData(int index)
            {
                Index = index;
            }
        }
    }
}
