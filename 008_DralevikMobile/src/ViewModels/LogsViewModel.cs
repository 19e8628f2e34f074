/*
 * Lists stored log entries with filtering by type, time of day and message text, and offers
 * clearing and opening single entries. Every command reloads the full list from LogManager and
 * then applies the filters. A LogsFilterSettings instance owned by the view model is handed to a
 * popup that edits it, and the list is rebuilt after the popup returns.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Log;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.ViewModels.Popups;
using Xamarin.Forms;

namespace Dralevik.Mobile.ViewModels
{
    public class LogsViewModel : BasePageViewModel
    {
        /// <summary>
        /// Holds the filter choices as bindable properties. The popup receives this same object, so
        /// changes made there are what GetLogsWithFilterAsync reads.
        /// </summary>
        public class LogsFilterSettings : ExtendedBindableObject
        {
            private bool _isEventEnabled;
            private bool _isInfoEnabled;
            private bool _isErrorEnabled;
            private bool _isTimeRangeEnabled;
            /// <summary>
            /// These are times of day, compared against each log's DateTime.TimeOfDay. Both start
            /// at zero until set.
            /// </summary>
            private System.TimeSpan _startTime;
            private System.TimeSpan _endTime;

            public bool IsEventEnabled
            {
                get { return _isEventEnabled; }
                set { SetField(ref _isEventEnabled, value); }
            }

            public bool IsInfoEnabled
            {
                get { return _isInfoEnabled; }
                set { SetField(ref _isInfoEnabled, value); }
            }

            public bool IsErrorEnabled
            {
                get { return _isErrorEnabled; }
                set { SetField(ref _isErrorEnabled, value); }
            }

            public bool IsTimeRangeEnabled
            {
                get { return _isTimeRangeEnabled; }
                set { SetField(ref _isTimeRangeEnabled, value); }
            }

            public System.TimeSpan StartTime
            {
                get { return _startTime; }
                set { SetField(ref _startTime, value); }
            }

            public System.TimeSpan EndTime
            {
                get { return _endTime; }
                set { SetField(ref _endTime, value); }
            }
        }

        private readonly LogsFilterSettings _filterSettings;

        private List<LogModel> _logs;
        private ICommand _openLogCommand;
        private ICommand _filterByCommand;
        private ICommand _searchCommand;
        private ICommand _refreshCommand;
        private ICommand _clearAllCommand;
        private string _searchText;

        public List<LogModel> Logs
        {
            get { return _logs; }
            set { SetField(ref _logs, value); }
        }

        public string SearchText
        {
            get { return _searchText; }
            set { SetField(ref _searchText, value); }
        }

        public ICommand OpenLogCommand => _openLogCommand ?? (_openLogCommand = new AsyncCommand<LogModel>(OnOpenLogCommand));

        public ICommand FilterByCommand => _filterByCommand ?? (_filterByCommand = new AsyncCommand(OnFilterByCommand));

        public ICommand SearchCommand => _searchCommand ?? (_searchCommand = new AsyncCommand(OnSearchCommand));

        public ICommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new AsyncCommand(OnRefreshCommand));

        public ICommand ClearAllCommand => _clearAllCommand ?? (_clearAllCommand = new AsyncCommand(OnClearAllCommand));

        public LogsViewModel()
        {
            Title = "Logs";
            CanGoBack = true;

            // All types on and the time range off means GetLogsWithFilterAsync first returns the
            // unfiltered list.
            _filterSettings = new LogsFilterSettings
            {
                IsErrorEnabled = true,
                IsEventEnabled = true,
                IsInfoEnabled = true
            };
        }

        protected override async Task InitializeAsync()
        {
            Logs = await GetLogsWithFilterAsync();
        }

        private async Task OnOpenLogCommand(LogModel log)
        {
            await NavigationService.NavigateToAsync(new LogDetailsViewModel(log));
        }

        private async Task OnFilterByCommand()
        {
            // The popup result is ignored. The list is rebuilt from the settings after the popup
            // closes, without applying SearchText.
            await DialogService.ShowPopup<PopupResult, LogsFilterBottomSheetViewModel>(new LogsFilterBottomSheetViewModel(_filterSettings));
            Logs = await GetLogsWithFilterAsync();
        }

        private async Task OnSearchCommand()
        {
            // Searching reloads from the store every time, so it narrows the filtered list rather
            // than the list currently shown.
            if (string.IsNullOrWhiteSpace(SearchText))
                Logs = await GetLogsWithFilterAsync();
            else
            {
                var logs = await GetLogsWithFilterAsync();
                // This is a case-insensitive substring match on Message, so "err" matches "Network
                // ERROR".
                var filteredLogs = logs.Where(x => x.Message.IndexOf(SearchText, System.StringComparison.OrdinalIgnoreCase) >= 0);
                Logs = filteredLogs.ToList();
            }
        }

        private async Task OnRefreshCommand()
        {
            Logs = await GetLogsWithFilterAsync();
            // Clears the inherited IsRefreshing flag once the reload has finished.
            IsRefreshing = false;
        }

        private async Task OnClearAllCommand()
        {
            // The list is reloaded after deletion rather than just emptied.
            await LogManager.Instance.DeleteAllAsync();
            Logs = await GetLogsWithFilterAsync();
        }

        private async Task<List<LogModel>> GetLogsWithFilterAsync()
        {
            var logs = await LogManager.Instance.GetAsync();
            // This fast path skips the LINQ filtering and returns the loaded list itself.
            if (_filterSettings.IsErrorEnabled && _filterSettings.IsEventEnabled && _filterSettings.IsInfoEnabled && !_filterSettings.IsTimeRangeEnabled)
                return logs;

            // The type checks are joined by OR. With all three types off, nothing matches and the
            // result is empty. A type other than these three never passes here.
            var filteredLogs = logs.Where(x =>
                (_filterSettings.IsErrorEnabled && x.Type == LogType.Error)
                || (_filterSettings.IsEventEnabled && x.Type == LogType.Event)
                || (_filterSettings.IsInfoEnabled && x.Type == LogType.Info)
                );

            // Both ends are inclusive, and the date part is ignored. With 09:00 to 17:00, a log at
            // 12:30 on any day passes. A range whose start is after its end, such as 22:00 to
            // 02:00, matches nothing.
            if (_filterSettings.IsTimeRangeEnabled)
                filteredLogs = filteredLogs.Where(x => x.DateTime.TimeOfDay >= _filterSettings.StartTime && x.DateTime.TimeOfDay <= _filterSettings.EndTime);

            return filteredLogs.ToList();
        }
    }
}
