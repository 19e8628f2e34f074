/*
 * Builds an item-editing bottom sheet in code and binds it to an EditTagSavingViewModel. The sheet
 * shows a horizontal list of the user's lists, an inline entry for naming a new list, notification
 * options, a loading indicator and a save button. The entry and the list collection swap places
 * through IsEntryVisible, and the save button hides while the entry container is shown. A name is
 * committed through CreateNewListCommand from the check mark, the keyboard's Done key or leaving
 * the field. Taps on the sheet background or the collection dismiss the sheet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Models.Native;
using Dralevik.Mobile.Resources;
using Xamarin.Forms;

namespace Dralevik.Mobile.Pages.Native
{
    [ScreenName("edit_item")]
    public partial class EditTagSavingBottomSheet : NativeBottomSheet
    {
        #region DependencyProperties

        public static BindableProperty NotifyItemsProperty =
            BindableProperty.Create(nameof(NotifyItems),
                typeof(List<string>), typeof(EditTagSavingBottomSheet), new List<string>());


        #endregion

        #region Fields

        private EditTagSavingBottomSheet Root;
        private Grid Container;
        private RowDefinition BottomSpacing;
        private PancakeView EntryContainer;
        private DralevikEntry ListNameEntry;
        private CollectionView Collection;

        #endregion

        #region Properties

        public List<string> NotifyItems
        {
            get => (List<string>) GetValue(NotifyItemsProperty);
            set => SetValue(NotifyItemsProperty, value);
        }

        #endregion

        public EditTagSavingBottomSheet()
        {
            InitializeComponent();
        }

        public EditTagSavingBottomSheet(TaskCompletionSource<PopupResult> taskCompletionSource) : base(taskCompletionSource)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handlers below require BindingContext to be an EditTagSavingViewModel; otherwise this is
        /// null.
        /// </summary>
        private EditTagSavingViewModel ViewModel => BindingContext as EditTagSavingViewModel;

        /// <summary>
        /// The lists layout and the loading indicator share row 4, and the indicator is added later
        /// so it draws above the lists. The last row keeps the default star height and takes up the
        /// leftover space.
        /// </summary>
        private void InitializeComponent()
        {
            Root = this;
            StyleId = StyleId ?? "Root";

            var sheetLayout = new Grid { VerticalOptions = LayoutOptions.FillAndExpand };
            var outsideTap = new TapGestureRecognizer();
            outsideTap.Tapped += OnOutsideClicked;
            sheetLayout.GestureRecognizers.Add(outsideTap);

            var background = new BoxView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Color = Color.FromHex("#F7F7F7"),
                CornerRadius = new OnIdiom<CornerRadius>
                {
                    Phone = new CornerRadius(20, 20, 0, 0),
                    Tablet = new CornerRadius(20)
                }
            };
            sheetLayout.Children.Add(background);

            Container = new Grid
            {
                StyleId = "Container",
                Padding = new Thickness(20, 0),
                RowSpacing = 0
            };
            BottomSpacing = new RowDefinition();
            Container.RowDefinitions.Add(new RowDefinition { Height = 30 });
            Container.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Container.RowDefinitions.Add(new RowDefinition { Height = 15 });
            Container.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Container.RowDefinitions.Add(new RowDefinition { Height = 60 });
            Container.RowDefinitions.Add(new RowDefinition { Height = 90 });
            Container.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Container.RowDefinitions.Add(BottomSpacing);

            var handle = new BoxView
            {
                WidthRequest = 35,
                HeightRequest = 4,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = GetResource<Color>("KarmaDarkGrayColor"),
                CornerRadius = 2,
                InputTransparent = true
            };
            Grid.SetRow(handle, 0);
            Container.Children.Add(handle);

            var titleLabel = new Label
            {
                Margin = new Thickness(0, 2),
                HorizontalOptions = LayoutOptions.Center,
                FontSize = 18,
                InputTransparent = true,
                Style = GetResource<Style>("SemiBoldPrimaryTextColorLabelStyle"),
                Text = AppResources.EditItem
            };
            Grid.SetRow(titleLabel, 1);
            Container.Children.Add(titleLabel);

            var myListsLabel = new Label
            {
                Margin = new Thickness(5, 0, 0, 0),
                FontSize = 14,
                InputTransparent = true,
                Style = GetResource<Style>("SemiBoldPrimaryTextColorLabelStyle"),
                Text = AppResources.MyLists
            };
            Grid.SetRow(myListsLabel, 3);
            Container.Children.Add(myListsLabel);

            var manageListsLabel = new Label
            {
                Margin = new Thickness(0, 0, 5, 0),
                HorizontalOptions = LayoutOptions.End,
                FontSize = 10,
                StyleClass = new List<string> { "RegularPrimaryLabelStyle" },
                Text = AppResources.ManageLists,
                TextColor = GetResource<Color>("KarmaMainBlueColor")
            };
            Grid.SetRow(manageListsLabel, 3);
            var manageListsTap = new TapGestureRecognizer();
            manageListsTap.SetBinding(TapGestureRecognizer.CommandProperty, "ManageListsCommand");
            manageListsLabel.GestureRecognizers.Add(manageListsTap);
            Container.Children.Add(manageListsLabel);

            var listsLayout = new StackLayout
            {
                Margin = new Thickness(0, 0, 0, 10),
                Spacing = 3
            };
            Grid.SetRow(listsLayout, 4);

            EntryContainer = new PancakeView
            {
                StyleId = "EntryContainer",
                HeightRequest = 40,
                Margin = new Thickness(5, 5, 5, 0),
                Padding = new Thickness(10, 0, 0, 0),
                BackgroundColor = Color.White,
                BorderColor = GetResource<Color>("KarmaMainBlueColor")
            };
            EntryContainer.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsEntryVisible", BindingMode.TwoWay));
            EntryContainer.SetValue(PancakeView.BorderThicknessProperty, 1.5f);
            EntryContainer.SetValue(PancakeView.CornerRadiusProperty, new CornerRadius(6));
            EntryContainer.PropertyChanged += OnEntryContainerPropertyChanged;

            var validNameTrigger = new DataTrigger(typeof(PancakeView))
            {
                Binding = new Binding("ListName.IsValid"),
                Value = "True"
            };
            validNameTrigger.Setters.Add(new Setter
            {
                Property = PancakeView.BorderColorProperty,
                Value = GetResource<Color>("KarmaMainBlueColor")
            });
            EntryContainer.Triggers.Add(validNameTrigger);

            var invalidNameTrigger = new DataTrigger(typeof(PancakeView))
            {
                Binding = new Binding("ListName.IsValid"),
                Value = "False"
            };
            invalidNameTrigger.Setters.Add(new Setter
            {
                Property = PancakeView.BorderColorProperty,
                Value = Color.FromHex("#FA607D")
            });
            EntryContainer.Triggers.Add(invalidNameTrigger);

            var entryLayout = new StackLayout
            {
                Margin = new Thickness(5, 2, 3, 2),
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.Transparent,
                Orientation = StackOrientation.Horizontal
            };

            ListNameEntry = new DralevikEntry
            {
                StyleId = "ListNameEntry",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 12,
                Placeholder = AppResources.NewListName,
                ReturnType = ReturnType.Done,
                TextColor = GetResource<Color>("KarmaPrimaryTextColor")
            };
            ListNameEntry.Completed += OnCheckMarkPressed;
            ListNameEntry.SetBinding(Entry.ReturnCommandProperty, "CreateNewListCommand");
            ListNameEntry.SetBinding(Entry.TextProperty, "ListName.Value");
            ListNameEntry.Unfocused += OnEntryUnfocused;
            entryLayout.Children.Add(ListNameEntry);

            var checkMarkButton = new ImageButton
            {
                WidthRequest = 34,
                HeightRequest = 34,
                Padding = new Thickness(8),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = GetResource<Color>("KarmaMainBlueColor"),
                CornerRadius = 5,
                Source = "checkmark"
            };
            checkMarkButton.Pressed += OnCheckMarkPressed;
            entryLayout.Children.Add(checkMarkButton);

            EntryContainer.Content = entryLayout;
            listsLayout.Children.Add(EntryContainer);

            var errorLabel = new Label
            {
                Margin = new Thickness(5, 0, 0, 0),
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Start,
                FontFamily = GetResource<string>("KarmaLightFontName"),
                FontSize = 12,
                TextColor = Color.FromHex("#F4438E")
            };
            errorLabel.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("ListName.IsValid", converter: GetResource<IValueConverter>("BooleanInverter")));
            errorLabel.SetBinding(Label.TextProperty, "ListName.Error");
            listsLayout.Children.Add(errorLabel);

            Collection = new CollectionView
            {
                StyleId = "Collection",
                Margin = new Thickness(0),
                VerticalOptions = LayoutOptions.Fill,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Never
            };
            Grid.SetRow(Collection, 4);
            Collection.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("IsEntryVisible", converter: GetResource<IValueConverter>("BooleanInverter")));
            Collection.SetBinding(ItemsView.ItemsSourceProperty, "Items");
            Collection.ItemTemplate = CreateOptionItemTemplate();
            Collection.PropertyChanged += OnCollectionPropertyChanged;
            var collectionTap = new TapGestureRecognizer();
            collectionTap.Tapped += OnOutsideClicked;
            Collection.GestureRecognizers.Add(collectionTap);
            Collection.ItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Horizontal)
            {
                SnapPointsAlignment = SnapPointsAlignment.Start,
                SnapPointsType = SnapPointsType.MandatorySingle
            };
            listsLayout.Children.Add(Collection);
            Container.Children.Add(listsLayout);

            var notifyLayout = new StackLayout
            {
                Margin = new Thickness(0, 5, 0, 15),
                Spacing = 5
            };
            Grid.SetRow(notifyLayout, 5);
            notifyLayout.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("IsLoading", converter: GetResource<IValueConverter>("BooleanInverter")));

            var notifyLabel = new Label
            {
                Margin = new Thickness(5, 0, 0, 0),
                FontSize = 14,
                Style = GetResource<Style>("SemiBoldPrimaryTextColorLabelStyle"),
                Text = AppResources.NotifyMeWhenDrops
            };
            notifyLayout.Children.Add(notifyLabel);

            var notifyItemsLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
            notifyItemsLayout.SetBinding(BindableLayout.ItemsSourceProperty, "NotifyItems");
            BindableLayout.SetItemTemplate(notifyItemsLayout, NotifyWhenOptionTemplate);
            notifyLayout.Children.Add(notifyItemsLayout);
            Container.Children.Add(notifyLayout);

            var loadingIndicator = new ActivityIndicator
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Color = GetResource<Color>("KarmaMainBlueColor")
            };
            Grid.SetRow(loadingIndicator, 4);
            loadingIndicator.SetBinding(VisualElement.IsVisibleProperty, "IsLoading");
            loadingIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsLoading");
            Container.Children.Add(loadingIndicator);

            var saveLayout = new StackLayout();
            Grid.SetRow(saveLayout, 6);

            var saveButton = new Button
            {
                Margin = new Thickness(5, 0),
                CornerRadius = 10,
                FontSize = 14,
                Style = GetResource<Style>("SemiBoldMainBlueBackgroundButtonStyle"),
                Text = AppResources.Save
            };
            saveButton.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("IsVisible", converter: GetResource<IValueConverter>("BooleanInverter"), source: EntryContainer));
            saveButton.Clicked += OnSaveButtonClicked;
            saveLayout.Children.Add(saveButton);

            var newListCreatedLabel = new Label
            {
                Margin = new Thickness(5, 0),
                FontFamily = GetResource<string>("KarmaLightFontName"),
                FontSize = 12,
                Text = AppResources.NewListCreated,
                TextColor = GetResource<Color>("KarmaGrayColor2")
            };
            newListCreatedLabel.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleNewListCreated");
            saveLayout.Children.Add(newListCreatedLabel);
            Container.Children.Add(saveLayout);

            sheetLayout.Children.Add(Container);
            ContentLayout.Add(sheetLayout);
        }

        private static T GetResource<T>(string key)
        {
            // Throws when the key is missing or the resource has a different type. TryGetValue also
            // searches the merged dictionaries, which the indexer does not.
            return Application.Current.Resources.TryGetValue(key, out var value)
                ? (T) value
                : throw new KeyNotFoundException(key);
        }

        private void OnCheckMarkPressed(object sender, EventArgs e)
        {
            // Creates the list from the typed name, or selects the existing list of that name.
            ViewModel.CreateNewListCommand.Execute(null);
        }

        private async void OnOutsideClicked(object sender, EventArgs e)
        {
            await InternalDismiss();
        }

        private async void OnEntryContainerPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only visibility changes matter, and the fade runs only when the entry appears.
            if (e.PropertyName != nameof(IsVisible)) return;
            if (EntryContainer.IsVisible)
            {
                await EntryContainer.FadeIn();
            }
        }

        /// <summary>
        /// Leaving the field also commits the typed name, then hides the entry. The two-way
        /// IsEntryVisible binding pushes that false back to the view model, which shows the
        /// collection again.
        /// </summary>
        private void OnEntryUnfocused(object sender, FocusEventArgs args)
        {
            ViewModel.CreateNewListCommand.Execute(null);
            EntryContainer.IsVisible = false;
        }

        private async void OnCollectionPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(CollectionView.ItemsSource))
            {
                // Each item gets 45 units of height for up to four items, so 3 items give 135, and
                // a null or empty list gives 0. Five or more items are capped at 200.
                if (ViewModel.Items == null || ViewModel.Items.Count <= 4)
                {
                    Collection.HeightRequest = ViewModel.Items?.Count * 45 ?? 0;
                }
                else
                {
                    Collection.HeightRequest = 200;
                }
            }
            else if (e.PropertyName == nameof(CollectionView.IsVisible))
            {
                if (Collection.IsVisible)
                {
                    // Opacity is reset first so the collection fades in from invisible each time
                    // it reappears.
                    Collection.Opacity = 0;
                    await Collection.FadeTo(1);
                }
            }
        }

        private void OnSaveButtonClicked(object sender, EventArgs e)
        {
            // The lists and the alert picked here are read by the sheet's opener once it closes.
            CloseWithAnimation(PopupResult.Confirm);
        }
    }
}
