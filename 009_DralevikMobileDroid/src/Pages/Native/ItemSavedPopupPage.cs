using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Platform;
using Dralevik.Mobile.Models.Native;
using Dralevik.Mobile.Models.RequestModels.Tags;
using Dralevik.Mobile.Resources;
using Xamarin.Forms;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.Pages.Native
{
    /// <summary>
    /// Share-extension popup telling that the shared item was saved. "Save to list" opens the
    /// native list editor; the lists and the notify option chosen there are read by the caller
    /// once the editor closes the popup's task with its result.
    /// </summary>
    public class ItemSavedPopupPage : BaseNativeContentPage
    {
        private readonly INativeDialogPresenter _nativeDialogPresenter;
        private readonly IListService _listService;
        private readonly IApplicationLauncher _applicationLauncher;
        private readonly TaskCompletionSource<PopupResult> _taskCompletionSource;
        private readonly ItemSavedView _itemSavedView;
        private readonly View _tooltip;
        private EditTagSavingViewModel _editViewModel;

        public ItemSavedPopupPage(INativeDialogPresenter nativeDialogPresenter, IListService listService, IApplicationLauncher applicationLauncher, int? tagId, TaskCompletionSource<PopupResult> taskCompletionSource)
        {
            _nativeDialogPresenter = nativeDialogPresenter;
            _listService = listService;
            _applicationLauncher = applicationLauncher;
            _taskCompletionSource = taskCompletionSource;

            // Without a saved tag there is nothing to put into a list.
            IsAddToListEnabled = tagId.HasValue && tagId.Value != -1;
            AddToListCommand = new AsyncCommand(OnAddToListAsync);

            _itemSavedView = new ItemSavedView
            {
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(20, 0, 20, 40)
            };
            _tooltip = CreateTooltip();

            Content = new Grid { Children = { _itemSavedView, _tooltip } };
            BindingContext = this;
        }

        public ICommand AddToListCommand { get; }

        public bool IsAddToListEnabled { get; }

        public bool IsAddToListWasOpened { get; private set; }

        /// <summary>
        /// The lists picked in the list editor; empty until it has been opened.
        /// </summary>
        public List<int> SelectedListIds =>
            _editViewModel?.Items.Where(item => !item.IsDefault && item.IsSelected).Select(item => item.Id).ToList() ?? new List<int>();

        /// <summary>
        /// The price or stock alert picked in the list editor, or null when none was picked.
        /// </summary>
        public TagPropertiesRequestModel NotifyWhenOption =>
            _editViewModel?.SelectedNotifyOption == null ? null : new TagPropertiesRequestModel(null, _editViewModel.SelectedNotifyOption.Data);

        /// <summary>
        /// The first time the add-to-list button shows, a tooltip points at it until it is tapped
        /// or the editor opens.
        /// </summary>
        public async Task ShowTooltipIfNeededAsync()
        {
            if (!IsAddToListEnabled || IsAddToListWasOpened)
            {
                return;
            }

            var sharedPreferences = DependencyService.Container.Resolve<ISharedPreferences>();
            if (sharedPreferences.IsListTooltipShowed)
            {
                return;
            }

            sharedPreferences.IsListTooltipShowed = true;
            _tooltip.Opacity = 0;
            _tooltip.IsVisible = true;
            await _tooltip.FadeTo(1, 250);
        }

        private View CreateTooltip()
        {
            var title = new Label { FontSize = 16, FontAttributes = FontAttributes.Bold, TextColor = Color.White, Text = AppResources.ItemSavedListTooltipTitle };
            var description = new Label { FontSize = 14, TextColor = Color.White, Text = AppResources.ItemSavedListTooltipDescription };

            var tooltip = new PancakeView
            {
                IsVisible = false,
                CornerRadius = 10,
                Padding = new Thickness(15, 10),
                Margin = new Thickness(20, 0, 20, 110),
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.End,
                Content = new StackLayout { Spacing = 5, Children = { title, description } }
            };
            tooltip.SetDynamicResource(BackgroundColorProperty, "DynamicMainBlueColor");

            var tap = new TapGestureRecognizer();
            tap.Tapped += (sender, e) => tooltip.IsVisible = false;
            tooltip.GestureRecognizers.Add(tap);
            return tooltip;
        }

        /// <summary>
        /// Opens the list editor over this popup; the editor completes the popup's task when it
        /// closes.
        /// </summary>
        private Task OnAddToListAsync()
        {
            IsAddToListWasOpened = true;
            _tooltip.IsVisible = false;

            _editViewModel = new EditTagSavingViewModel(_listService, _applicationLauncher);
            _editViewModel.Initialize();

            _nativeDialogPresenter.ShowPopup(() => new EditTagSavingBottomSheet(_taskCompletionSource) { BindingContext = _editViewModel });
            return Task.CompletedTask;
        }
    }
}
