/*
 * Shows one log entry, titled by its type name and time of day. CopyCommand puts the title,
 * message and payload on the clipboard as text and then shows a toast.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Interfaces.Platform;
using Dralevik.Mobile.Log;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Base;
using Xamarin.Essentials;

namespace Dralevik.Mobile.ViewModels
{
    public class LogDetailsViewModel : BasePageViewModel
    {
        private ICommand _copyCommand;
        
        public LogModel Log { get; set; }
        
        public ICommand CopyCommand => _copyCommand ?? (_copyCommand = new AsyncCommand(OnCopyCommand));

        public LogDetailsViewModel(LogModel log)
        {
            // Builds a title such as "Error, 14:03:07.250": the enum member name, then the time
            // with milliseconds.
            Title = $"{Enum.GetName(typeof(LogType), log.Type)}, {log.DateTime:HH:mm:ss.fff}";
            CanGoBack = true;

            Log = log;
        }

        /// <summary>
        /// Writes the title, the message and then one "key : value" line per payload pair. The
        /// payload is skipped when it is null. The toast appears only after the copy call
        /// completes.
        /// </summary>
        private async Task OnCopyCommand()
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine(Title);
            builder.AppendLine(Log.Message);
            if (Log.Payload != null)
                foreach (var pair in Log.Payload)
                    builder.AppendLine(pair.Key + " : " + pair.Value);

            await DependencyService.Container.Resolve<IClipboardService>().CopyToClipboardAsync(builder.ToString());
            await DependencyService.Container.Resolve<IToastsService>().ShowToastAsync("Copied");
        }
    }
}
