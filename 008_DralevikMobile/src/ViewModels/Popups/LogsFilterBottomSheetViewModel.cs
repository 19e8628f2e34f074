/*
 * Popup model that carries the logs filter settings passed to its constructor.
 */
using Dralevik.Mobile.Enums;

namespace Dralevik.Mobile.ViewModels.Popups
{
	public class LogsFilterBottomSheetViewModel : BasePopupViewModel<PopupResult>
	{
		public LogsViewModel.LogsFilterSettings Settings { get; set; }

		public LogsFilterBottomSheetViewModel(LogsViewModel.LogsFilterSettings settings)
        {
	        Settings = settings;
        }
	}
}
