/*
 * Shows a horizontally scrolling row: a fixed add image followed by one FavouriteStoreView per
 * item of ItemsSource. The item list is handed to an inner StackLayout through BindableLayout,
 * which builds each store view from CreateStoreView and gives it its item as binding context. Taps
 * are turned into commands. The add image runs AddCommand with no parameter, and a store view runs
 * SelectCommand with its own item.
 */
using System;
using System.Collections;
using System.Windows.Input;
using Xamarin.Forms;

namespace Dralevik.Mobile.Controls
{
    /// <summary>
    /// Horizontal strip of the favourite stores, led by an add button. The add button runs
    /// AddCommand, a store runs SelectCommand with the store's item.
    /// </summary>
    public class FavouritesStoresControl : ContentView
    {
        /// <summary>
        /// Setting this forwards the value to the inner store layout; null clears the stores while
        /// the add image stays.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(FavouritesStoresControl), null, propertyChanged: OnItemsSourceChanged);

        public static readonly BindableProperty AddCommandProperty = BindableProperty.Create(nameof(AddCommand), typeof(ICommand), typeof(FavouritesStoresControl));

        public static readonly BindableProperty SelectCommandProperty = BindableProperty.Create(nameof(SelectCommand), typeof(ICommand), typeof(FavouritesStoresControl));

        private readonly StackLayout _storesLayout;

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public ICommand AddCommand
        {
            get => (ICommand)GetValue(AddCommandProperty);
            set => SetValue(AddCommandProperty, value);
        }

        public ICommand SelectCommand
        {
            get => (ICommand)GetValue(SelectCommandProperty);
            set => SetValue(SelectCommandProperty, value);
        }

        public FavouritesStoresControl()
        {
            var addImage = new Image
            {
                WidthRequest = 58,
                HeightRequest = 58,
                VerticalOptions = LayoutOptions.Center
            };
            // The add image follows a resource key, so swapping that resource changes the picture.
            addImage.SetDynamicResource(Image.SourceProperty, "DynamicAddFavoriteStoreImageName");
            var addTap = new TapGestureRecognizer();
            addTap.Tapped += (sender, args) =>
            {
                if (AddCommand?.CanExecute(null) == true)
                {
                    AddCommand.Execute(null);
                }
            };
            addImage.GestureRecognizers.Add(addTap);

            _storesLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 12
            };
            // The template wraps a factory method, so every item gets a fresh view with its own
            // tap handler.
            BindableLayout.SetItemTemplate(_storesLayout, new DataTemplate(CreateStoreView));

            Content = new ScrollView
            {
                Orientation = ScrollOrientation.Horizontal,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Never,
                Padding = new Thickness(20, 10),
                Content = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 12,
                    Children = { addImage, _storesLayout }
                }
            };
        }

        private object CreateStoreView()
        {
            var storeView = new FavouriteStoreView();
            // These paths are resolved against the item, so an item needs Logo, BadgeText and
            // IsSelected for the view to show them; IsSelected drives the highlight.
            storeView.SetBinding(FavouriteStoreView.LogoProperty, "Logo");
            storeView.SetBinding(FavouriteStoreView.BadgeTextProperty, "BadgeText");
            storeView.SetBinding(FavouriteStoreView.IsHighlightedProperty, "IsSelected");

            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += (sender, args) =>
            {
                // The item is read from the binding context at tap time. The command therefore
                // gets whatever item the view shows now, not one captured when the view was built.
                var item = storeView.BindingContext;
                if (SelectCommand?.CanExecute(item) == true)
                {
                    SelectCommand.Execute(item);
                }
            };
            storeView.GestureRecognizers.Add(tapGestureRecognizer);

            return storeView;
        }

        private static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The inner layout gets the same IEnumerable. If it raises collection-change
            // notifications, BindableLayout adds and removes store views as it changes.
            BindableLayout.SetItemsSource(((FavouritesStoresControl)bindable)._storesLayout, (IEnumerable)newValue);
        }
    }
}
