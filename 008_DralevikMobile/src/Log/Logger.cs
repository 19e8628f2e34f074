/*
 * Static entry points tag a message as Event, Info or Error and hand it, with an optional payload
 * for events, to the lazily created LoggerImpl singleton.
 */
using System;
using System.Collections.Generic;

namespace Dralevik.Mobile.Log
{
    public static class Logger
    {
        public static void LogEvent(string log, Dictionary<string, string> payload = null)
        {
            LoggerImpl.Instance.Log(LogType.Event, log, payload);
        }

        public static void LogInfo(string log)
        {
            LoggerImpl.Instance.Log(LogType.Info, log);
        }

        public static void LogError(string log)
        {
            LoggerImpl.Instance.Log(LogType.Error, log);
        }
    }

    class LoggerImpl
    {
        #region Singleton

        /// <summary>
        /// Created on the first read of Instance, and only once even under concurrent access, since
        /// Lazy defaults to thread-safe initialization.
        /// </summary>
        private static readonly Lazy<LoggerImpl> Lazy = new Lazy<LoggerImpl>(() => new LoggerImpl());

        public static LoggerImpl Instance => Lazy.Value;

        private LoggerImpl()
        {
        }

        #endregion
        public void Log(LogType type, string message, Dictionary<string, string> payload = null)
        {
        }
    }
}
