/*
 * Exposes bindable settings and events that something else listening to this view must act on,
 * since the view draws no list itself. ScrollTo and OnScrolled only raise events, and OnLoadMore
 * runs the bound command. When ItemsSource is assigned, the view subscribes to the collection's
 * change notifications and forwards each change as an ItemsSourceCollectionChanged event with no
 * details. ItemsSource must be an ObservableRangeCollection of TagViewModel, because the change
 * callback casts to that type.
 */
using Dralevik.Mobile.Collections;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces.Controls;
using Dralevik.Mobile.ViewModels.Items;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Input;
using Xamarin.Forms;

namespace Dralevik.Mobile.Controls
{
    public class MyItemsCollectionView : ContentView, ICustomChildren
    {
        public event System.EventHandler ItemsSourceCollectionChanged;
        public event System.EventHandler<int> ScrollToMethodCalled;
        public event System.EventHandler<ItemsViewScrolledEventArgs> Scrolled;

        /// <summary>
        /// Returned by GetCustomChildren on every platform except iOS, and stays null unless
        /// someone assigns it.
        /// </summary>
        public List<Element> CustomChildrens { get; set; }

        public static readonly BindableProperty ContentPaddingProperty = BindableExtensions.Create<Thickness, MyItemsCollectionView>(nameof(ContentPadding), null, BindingMode.OneWay, ContentPaddingPropertyChanged);

        public static readonly BindableProperty SpanProperty =
            BindableExtensions.Create<int, MyItemsCollectionView>(nameof(Span), 1, BindingMode.OneWay, SpanPropertyChanged);

        public static readonly BindableProperty LoadMoreCommandProperty =
            BindableExtensions.Create<ICommand, MyItemsCollectionView>(nameof(LoadMoreCommand), null, BindingMode.OneWay, null);

        public static readonly BindableProperty ItemsSourceProperty =
            BindableExtensions.Create<IEnumerable, MyItemsCollectionView>(nameof(ItemsSource), null, BindingMode.OneWay, ItemsSourcePropertyChanged);

        public static readonly BindableProperty IsScrollingEnabledProperty =
            BindableExtensions.Create<bool, MyItemsCollectionView>(nameof(IsScrollingEnabled), true, BindingMode.OneWay, null);

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public Thickness ContentPadding
        {
            get => (Thickness)GetValue(ContentPaddingProperty);
            set => SetValue(ContentPaddingProperty, value);
        }

        public int Span
        {
            get => (int)GetValue(SpanProperty);
            set => SetValue(SpanProperty, value);
        }

        public ICommand LoadMoreCommand
        {
            get => (ICommand)GetValue(LoadMoreCommandProperty);
            set => SetValue(LoadMoreCommandProperty, value);
        }

        public bool IsScrollingEnabled
        {
            get => (bool)GetValue(IsScrollingEnabledProperty);
            set => SetValue(IsScrollingEnabledProperty, value);
        }

        /// <summary>
        /// Only raises ScrollToMethodCalled with the offset. Nothing scrolls unless a subscriber
        /// handles it.
        /// </summary>
        public void ScrollTo(int y)
        {
            ScrollToMethodCalled?.Invoke(this, y);
        }

        /// <summary>
        /// Passes scroll arguments reported from outside on to Scrolled subscribers unchanged.
        /// </summary>
        public void OnScrolled(ItemsViewScrolledEventArgs args)
        {
            Scrolled?.Invoke(this, args);
        }

        public void OnLoadMore()
        {
            ExecuteLoadMoreCommand();
        }

        public IReadOnlyCollection<Element> GetCustomChildren()
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                // On iOS the view's logical children are returned, and CustomChildrens is ignored.
                return LogicalChildren;
            }

            return CustomChildrens;
        }

        private void ExecuteLoadMoreCommand()
        {
            if (LoadMoreCommand != null)
            {
                // Runs the command with a null parameter and does not call CanExecute first.
                LoadMoreCommand?.Execute(null);
            }
        }

        private static void ItemsSourcePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is MyItemsCollectionView collectionView)
            {
                // The old collection is unsubscribed so it stops raising events on this view after
                // being replaced.
                if (oldValue != null)
                {
                    // Any ItemsSource that is not an ObservableRangeCollection of TagViewModel
                    // throws InvalidCastException here or on the new-value cast below.
                    var oldObservableRangeCollection = (ObservableRangeCollection<TagViewModel>)oldValue;
                    oldObservableRangeCollection.CollectionChanged -= collectionView.TagsOnCollectionChanged;
                }

                if (newValue != null)
                {
                    var observableRangeCollection = (ObservableRangeCollection<TagViewModel>)newValue;
                    observableRangeCollection.CollectionChanged += collectionView.TagsOnCollectionChanged;
                }
            }
        }

        private void TagsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Sends null event arguments, so listeners learn only that something changed, not
            // what.
            ItemsSourceCollectionChanged?.Invoke(this, null);
        }

        private static void ContentPaddingPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is MyItemsCollectionView collectionView)
            {
                // Writes back the value the property already holds.
                collectionView.ContentPadding = (Thickness)newValue;
            }
        }

        private static void SpanPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is MyItemsCollectionView collectionView)
            {
                // Same write-back as for ContentPadding, here for the span count.
                collectionView.Span = (int)newValue;
            }
        }
    }
}
