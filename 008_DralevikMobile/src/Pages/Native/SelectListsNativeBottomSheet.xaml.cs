/*
 * A bottom sheet that passes its PopupResult completion source and 0.9 to the base sheet and
 * registers nine dynamic resources after the XAML loads. Save closes it with Ok, and creating a
 * list focuses the name entry. Whenever the view model's MyLists collection reports an add, the
 * list view scrolls to its first item. The CollectionChanged handler is attached when the binding
 * context changes and detached when the sheet disappears.
 */
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Models.Native;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Pages.Native
{
    [Obsolete]
    public partial class SelectListsNativeBottomSheet : NativeBottomSheet
    {
        /// <summary>
        /// The as cast yields null when no binding context is set or it has another type, so each
        /// user checks for null.
        /// </summary>
        private SelectListsNativeBottomSheetViewModel ViewModel => BindingContext as SelectListsNativeBottomSheetViewModel;

        public SelectListsNativeBottomSheet(TaskCompletionSource<PopupResult> taskCompletionSource) : base(taskCompletionSource, 0.9)
        {
            InitializeComponent();

            SetupResources();
        }

        private void OnSaveButtonClicked(object sender, EventArgs e)
        {
            // Save reports Ok; no other result is set in this class.
            CloseWithAnimation(PopupResult.Ok);
        }

        private async void OnCreateListClicked(object sender, EventArgs e)
        {
            //This works with delay, not sure why
            await Task.Delay(100);
            ListNameEntry.Focus();
        }

        private void SetupResources()
        {
            // nameof passes the identifier names as strings, so each call pairs a Dynamic key with
            // its Karma counterpart by name.
            this.AddDynamicResourceForVisualElement(nameof(LocalConstants.DynamicCheckmarkImageName), nameof(LocalConstants.KarmaCheckmarkImageName));
            this.AddDynamicResourceForVisualElement(nameof(LocalConstants.DynamicListActiveImageName), nameof(LocalConstants.KarmaListActiveImageName));
            this.AddDynamicResourceForVisualElement(nameof(LocalConstants.DynamicSecondaryTextColor), nameof(LocalConstants.KarmaSecondaryTextColor));
            this.AddDynamicResourceForVisualElement(nameof(LocalConstants.DynamicPrimaryTextColor), nameof(LocalConstants.KarmaPrimaryTextColor));
            this.AddDynamicResourceForVisualElement(nameof(LocalConstants.DynamicMainBlueColor), nameof(LocalConstants.KarmaMainBlueColor));
            this.AddDynamicResourceForVisualElement(nameof(LocalConstants.DynamicLightBlueColor), nameof(LocalConstants.KarmaLightBlueColor));
            this.AddDynamicResourceForVisualElement(nameof(LocalConstants.DynamicSemiBoldFontName), nameof(LocalConstants.KarmaSemiBoldFontName));
            this.AddDynamicResourceForVisualElement(nameof(LocalConstants.DynamicLightFontName), nameof(LocalConstants.KarmaLightFontName));
            this.AddDynamicResourceForVisualElement(nameof(LocalConstants.DynamicExtraBoldFontName), nameof(LocalConstants.KarmaExtraBoldFontName));
        }

        private async void OnNewItemAdded(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                // Only an ObservableCollection of ExtendedSelectableItemViewModel is handled; any
                // other source is ignored.
                if (ListsCollection.ItemsSource is System.Collections.ObjectModel.ObservableCollection<Dralevik.Mobile.ViewModels.Items.ExtendedSelectableItemViewModel> collection)
                {
                    // Awaiting here returns control to the collection's change notification before
                    // scrolling.
                    await Task.Delay(250);
                    // FirstOrDefault takes the first item despite the variable name; an empty
                    // collection gives null and no scroll.
                    var lastElement = collection.FirstOrDefault();
                    if (lastElement != null)
                    {
                        ListsCollection.ScrollTo(lastElement, ScrollToPosition.Start, true);
                    }
                }
            }
        }

        protected override void OnBindingContextChanged()
        {
            if (ViewModel != null)
            {
                // Subscribes on the view model bound now; OnDisappearing unsubscribes from
                // whichever one is bound then.
                ViewModel.MyLists.CollectionChanged += OnNewItemAdded;
            }

            base.OnBindingContextChanged();
        }

        protected override void OnDisappearing()
        {
            if (ViewModel != null)
            {
                ViewModel.MyLists.CollectionChanged -= OnNewItemAdded;
            }

            base.OnDisappearing();
        }
    }
}
