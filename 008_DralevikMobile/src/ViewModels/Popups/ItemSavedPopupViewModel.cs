/*
 * Backs a popup shown after an item is saved. Its add-to-list action opens an editing popup, then
 * writes the chosen lists and notify option to the tag. Services are resolved from the container
 * on each access rather than kept in fields.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces.DataServices;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Base;
using Xamarin.Forms;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.ViewModels.Popups
{
	public class ItemSavedPopupViewModel : ExtendedBindableObject
	{
		public readonly int TagId;
		private ICommand _addToListCommand;

		private IDialogService DialogService => DependencyService.Container.Resolve<IDialogService>();
		private ITagService TagsService => DependencyService.Container.Resolve<ITagService>();

		public ICommand AddToListCommand =>
			_addToListCommand ?? (_addToListCommand = new AsyncCommand(OnAddToListCommand));

		public bool IsAddToListEnabled { get; }

		/// <summary>
		/// A null tag id is stored as -1, and IsAddToListEnabled is false whenever TagId is -1.
		/// </summary>
		public ItemSavedPopupViewModel(int? tagId)
		{
			IsAddToListEnabled = (tagId ?? -1) != -1;
			TagId = tagId ?? -1;
			PageName = "tag_saved";
		}

		private async Task OnAddToListCommand()
		{
			TrackClickEvent("edit_item");

			var viewModel = new EditTagSavingViewModel();
			// The editing popup is awaited, and its SelectedIds and NotifyWhenOption are read
			// afterwards; the popup's own result is never checked.
			await DialogService.ShowPopup<PopupResult, EditTagSavingViewModel>(viewModel);

			// Without a tag id the editing popup still opens, but nothing is saved.
			if (TagId != -1)
            {
				if (viewModel.SelectedIds.Any())
				{
                    // An empty selection skips this call. Lists are written before the notify
                    // option.
                    await TagsService.SetListsToTag(TagId, viewModel.SelectedIds);
                }

				if (viewModel.NotifyWhenOption != null)
				{
					await TagsService.UpdatePropertiesAsync(TagId, viewModel.NotifyWhenOption);
				}
            }
		}
	}
}
