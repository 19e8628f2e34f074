/*
 * Keeps the "My items" tab's controls in step with its MyItemsViewModel. When the binding context
 * is swapped, handlers are detached from the old model before the swap and attached to the new one
 * afterwards. Property changes on the model are routed to individual controls: the refresh
 * indicator, the current collection's refresh and loading state, the filter button and the
 * multiselect bar. Any change to the Tags collection reassigns the whole collection to whichever
 * platform collection control exists. After every property change, the refresh indicator is hidden
 * unless the model is still initializing.
 */
using System.Collections.Specialized;
using System.ComponentModel;
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Collections;
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.ViewModels.Items;
using Dralevik.Mobile.ViewModels.Tabs;
using Dralevik.Mobile.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Tabs
{
    /// <summary>
    /// Тaб "Мои товары"
    /// </summary>
    [ScreenName("items")]
    public partial class MyItemsTab : BaseHeaderedTab
    {
        public MyItemsTab()
        {
            InitializeComponent();

            ReloadTagsOnAppForegrounded = true;
        }

        private MyItemsViewModel ViewModel => BindingContext as MyItemsViewModel;

        #region Overridden methods

        protected override void AdjustHeaderForPlatformSpecifics(ContentHeaderView header)
        {
            base.AdjustHeaderForPlatformSpecifics(header);

            // The header gets the view model as its own context so that its ToolbarItems follows
            // the model's ToolbarItems property.
            header.BindingContext = ViewModel;
            header.SetBinding(ContentHeaderView.ToolbarItemsProperty, nameof(ViewModel.ToolbarItems));
        }

        protected override void OnBindingContextChanging()
        {
            // BindingContext still holds the outgoing model at this point, so it is captured here.
            // Unsubscribing stops a replaced model from driving this tab.
            var prevModel = ViewModel;

            if (prevModel != null)
            {
                prevModel.PropertyChanged -= ViewModelPropertyChanged;
                prevModel.Tags.CollectionChanged -= TagsChanged;
            }

            base.OnBindingContextChanging();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            var newModel = ViewModel;

            if (newModel != null)
            {
                newModel.PropertyChanged += ViewModelPropertyChanged;
                newModel.Tags.CollectionChanged += TagsChanged;
            }

            // This runs even when the new context is not a MyItemsViewModel and ViewModel is null.
            SyncCollectionBindings();
        }

        protected override void UpdatePullToRefresh(bool isEnabled)
        {
            // Only an SRCollectionView supports this toggle. Any other collection type leaves
            // pull-to-refresh untouched.
            if (!isEnabled)
            {
                (CurrentCollection as SRCollectionView)?.DisablePullToRefresh();
            }
            else
            {
                (CurrentCollection as SRCollectionView)?.EnablePullToRefresh();
            }
        }

        #endregion

        #region Collection template selector

        /// <summary>
        /// Each item is a small TagView card, 315 units tall, with 10-unit side margins and a
        /// 15-unit bottom gap, wrapped in a ContentView.
        /// </summary>
        private DataTemplate LoadDataTemplate() => new DataTemplate(() =>
        {
            var cardView = new TagView
            {
                HeightRequest = 315.0,
                Margin = new Thickness(left: 10, top: 0, right: 10, bottom: 15)
            };
            cardView.SetValue(Views.TagView.IsSmallViewProperty, true);

            var container = new ContentView { Content = cardView };

            return container;
        });

        #endregion

        #region Model change

        /// <summary>
        /// Every add, remove or reset reassigns the full Tags collection rather than applying the
        /// change. Each platform control is updated only if it is non-null.
        /// </summary>
        private void TagsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IosTagsCollection != null)
                IosTagsCollection.Tags = ViewModel.Tags;
            if (AndroidTagsCollection != null)
                AndroidTagsCollection.CollectionItemsSource = ViewModel.Tags;
        }

        private void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The cast holds because this handler is attached only to MyItemsViewModel instances
            // in OnBindingContextChanged.
            var viewModel = (MyItemsViewModel)sender;

            switch (e.PropertyName)
            {
                case nameof(MyItemsViewModel.IsInitializing):
                    RefreshIndicator.IsRunning = viewModel.IsInitializing;
                    RefreshIndicator.IsVisible = viewModel.IsInitializing;
                    break;

                case nameof(MyItemsViewModel.RefreshItemsCommand):
                    if (CurrentCollection is RefreshableCollection<TagViewModel> cellUpdateableCollection)
                        cellUpdateableCollection.RefreshCommand = viewModel.RefreshItemsCommand;
                    break;

                case nameof(MyItemsViewModel.Tags):
                    SyncCollectionBindings();
                    break;

                case nameof(MyItemsViewModel.LoadMoreItemsCommand):
                    SyncCollectionBindings();
                    break;

                // If CurrentCollection is not a LoadMoreLayout, the guard fails and a HasItems
                // change does nothing.
                case nameof(MyItemsViewModel.HasItems) when CurrentCollection is LoadMoreLayout collectionView:
                    collectionView.ShowLoading = viewModel.HasItems;
                    break;

                case nameof(MyItemsViewModel.IsRefreshing) when CurrentCollection is RefreshableCollection<TagViewModel> refreshableCollection:
                    refreshableCollection.IsRefreshing = viewModel.IsRefreshing;
                    break;

                case nameof(MyItemsViewModel.FilterByCommand):
                    FilterButton.Command = viewModel.FilterByCommand;
                    break;

                case nameof(MyItemsViewModel.IsLoading):
                    // Refreshing is closed only when loading finishes. A switch to IsLoading =
                    // true is ignored.
                    if (!viewModel.IsLoading)
                        (CurrentCollection as RefreshableCollection<TagViewModel>)?.CloseRefreshing();
                    break;
                case nameof(MyItemsViewModel.IsMultiselectModeEnabled):
                    // Both multiselect flags feed one visibility rule, so a change to either
                    // recomputes it.
                    RefreshMultiSelectbarVisibility();
                    break;

                case nameof(MyItemsViewModel.IsMultiselectStatusBarVisible):
                    RefreshMultiSelectbarVisibility();
                    break;
            }

            // This runs for every property name, including ones no case handles.
            EnsureLoadingIndicatorIsStopped();
        }

        #endregion

        #region Private helpers

        private void EnsureLoadingIndicatorIsStopped()
        {
            // This reads BindingContext rather than the event sender. While initialization is in
            // progress, the indicator set at IsInitializing is left running.
            if (ViewModel.IsInitializing)
                return;

            RefreshIndicator.IsRunning = false;
            RefreshIndicator.IsVisible = false;
        }

        /// <summary>
        /// The bar shows only when multiselect mode is on and the status bar is allowed. For
        /// example, mode on with the status bar hidden gives false.
        /// </summary>
        private void RefreshMultiSelectbarVisibility() => MultiselectBar.IsVisible = ViewModel.IsMultiselectModeEnabled && ViewModel.IsMultiselectStatusBarVisible;

        #endregion
    }
}
