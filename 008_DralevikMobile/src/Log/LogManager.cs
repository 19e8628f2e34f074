/*
 * Stores log entries through the resolved ILogsRepository and reads them back, using LogModel as
 * the in-memory form. Put converts the type to an int and the payload to JSON before storing, and
 * GetAsync reverses those conversions.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Storage.Interfaces;
using Dralevik.Mobile.Storage.Models;

namespace Dralevik.Mobile.Log
{
    public class LogManager
    {
        private static readonly Lazy<LogManager> Lazy = new Lazy<LogManager>(() => new LogManager());

        public static LogManager Instance => Lazy.Value;

        /// <summary>
        /// Resolved when the singleton is first created, so the container must hold ILogsRepository
        /// before Instance is first read.
        /// </summary>
        private ILogsRepository LogsRepository = DependencyService.Container.Resolve<ILogsRepository>();

        private LogManager()
        {
            
        }

        public void Put(LogModel log)
        {
            // Runs the write on the thread pool without awaiting it, so Put returns before the
            // entry is stored and a failing write is not reported to the caller.
            Task.Run(async () =>
            {
                await LogsRepository.CreateAsync(new LogEntity
                {
                    DateTime = log.DateTime,
                    Message = log.Message,
                    Type = (int)log.Type,
                    Payload = log.Payload != null ? JsonConvert.SerializeObject(log.Payload) : null
                });
            });
        }

        public async Task<List<LogModel>> GetAsync()
        {
            var entities = await LogsRepository.GetAllAsync();
            // Entries come back in the reverse of the repository's order, and a null stored
            // payload stays null.
            return entities
                .Select(x => new LogModel
                {
                    Type = (LogType) x.Type,
                    Message = x.Message,
                    DateTime = x.DateTime,
                    Payload = x.Payload != null ? JsonConvert.DeserializeObject<Dictionary<string, string>>(x.Payload) : null
                })
                .Reverse()
                .ToList();
        }

        public async Task DeleteAllAsync()
        {
            await LogsRepository.DeleteAllAsync();
        }
    }

    public class LogModel
    {
        public DateTime DateTime { get; set; }

        public LogType Type { get; set; }

        public string Message { get; set; }

        public Dictionary<string, string> Payload { get; set; }
    }
}
