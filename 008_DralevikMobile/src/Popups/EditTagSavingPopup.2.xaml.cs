/*
 * Builds the edit-item popup's layout in code and binds it to a TagSavingPopupViewModel made from
 * one or several tag savings. The view model's flags decide what shows in the shared grid row, and
 * the wired handlers react to taps, focus and property changes.
 */
using System.Collections.Generic;
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Popups.Base;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ListEntity = Dralevik.Mobile.Entities.DbModels.ListEntity;

namespace Dralevik.Mobile.Popups
{
    [ScreenName("edit_item")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditTagSavingPopup : BasePopup<PopupResult>
    {
        private EditTagSavingPopup Root;
        private RowDefinition BottomSpacingRow;
        private StackLayout ParentFlexContainer;
        private PancakeView EntryContainer;
        private DralevikEntry ListNameEntry;
        private ImageButton AddToListButton;
        private CollectionView Collection;

        public EditTagSavingPopup()
        {
            InitializeComponent();
        }

        public EditTagSavingPopup(ValuePair<int, TagSaving, USERTAGSAVING> tagSaving) 
            : this()
        {
            BindingContext = new TagSavingPopupViewModel(tagSaving);
        }

        public EditTagSavingPopup(List<ValuePair<int, TagSaving, USERTAGSAVING>> tagSavings) 
            : this()
        {
            BindingContext = new TagSavingPopupViewModel(tagSavings);
        }

        /// <summary>
        /// The cast throws if the application resource under that key is not of type T.
        /// </summary>
        private static T GetResource<T>(string key)
        {
            return (T)Application.Current.Resources[key];
        }

        /// <summary>
        /// Row 4 stacks the name entry, list collection and loading indicator. The Save button is
        /// hidden whenever the entry container is visible.
        /// </summary>
        private void InitializeComponent()
        {
            Root = this;

            var frame = new Frame
            {
                Margin = new Thickness(0),
                Padding = new Thickness(0, 10, 0, 0),
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("#F7F7F7"),
                BorderColor = Color.Transparent,
                CornerRadius = 20,
                HasShadow = false
            };

            var outerGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            var outsideTap = new TapGestureRecognizer();
            outsideTap.Tapped += OnOutsideClick;
            outerGrid.GestureRecognizers.Add(outsideTap);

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
            outerGrid.Children.Add(background);

            BottomSpacingRow = new RowDefinition { Height = 15 };
            var contentGrid = new Grid
            {
                Padding = new Thickness(20, 0),
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = 20 },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = 15 },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = 50 },
                    new RowDefinition { Height = 90 },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = 15 },
                    BottomSpacingRow
                }
            };

            var grabber = new BoxView
            {
                WidthRequest = 35,
                HeightRequest = 4,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start,
                BackgroundColor = GetResource<Color>("KarmaSeparatorColor"),
                CornerRadius = new CornerRadius(2),
                InputTransparent = true
            };
            Grid.SetRow(grabber, 0);
            contentGrid.Children.Add(grabber);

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
            contentGrid.Children.Add(titleLabel);

            var myListsLabel = new Label
            {
                Margin = new Thickness(5, 0, 0, 5),
                FontSize = 14,
                InputTransparent = true,
                Style = GetResource<Style>("SemiBoldPrimaryTextColorLabelStyle"),
                Text = AppResources.MyLists
            };
            Grid.SetRow(myListsLabel, 3);
            contentGrid.Children.Add(myListsLabel);

            var manageListsLabel = new Label
            {
                Margin = new Thickness(0, 0, 5, 0),
                HorizontalOptions = LayoutOptions.End,
                FontSize = 10,
                Style = GetResource<Style>("RegularMainBlueTextColorLabelStyle"),
                Text = AppResources.ManageLists
            };
            Grid.SetRow(manageListsLabel, 3);
            var manageListsTap = new TapGestureRecognizer();
            manageListsTap.SetBinding(TapGestureRecognizer.CommandProperty, "ManageListsCommand");
            manageListsLabel.GestureRecognizers.Add(manageListsTap);
            contentGrid.Children.Add(manageListsLabel);

            EntryContainer = new PancakeView
            {
                HeightRequest = 40,
                Margin = new Thickness(5, 0),
                Padding = new Thickness(10, 0, 0, 0),
                BackgroundColor = Color.White
            };
            EntryContainer.SetBinding(VisualElement.IsVisibleProperty, "IsEntryVisible");
            EntryContainer.BorderColor = GetResource<Color>("KarmaMainBlueColor");
            EntryContainer.SetValue(PancakeView.BorderThicknessProperty, 1.5f);
            EntryContainer.SetValue(PancakeView.CornerRadiusProperty, new CornerRadius(6));
            EntryContainer.PropertyChanged += OnEntryPropertyChanged;
            EntryContainer.Triggers.Add(new DataTrigger(typeof(PancakeView))
            {
                Binding = new Binding("ListName.IsValid"),
                Value = "True",
                Setters =
                {
                    new Setter
                    {
                        Property = PancakeView.BorderColorProperty,
                        Value = GetResource<Color>("KarmaMainBlueColor")
                    }
                }
            });
            EntryContainer.Triggers.Add(new DataTrigger(typeof(PancakeView))
            {
                Binding = new Binding("ListName.IsValid"),
                Value = "False",
                Setters =
                {
                    new Setter
                    {
                        Property = PancakeView.BorderColorProperty,
                        Value = Color.FromHex("#FA607D")
                    }
                }
            });

            var entryLayout = new StackLayout
            {
                Margin = new Thickness(5, 2, 3, 2),
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.Transparent,
                Orientation = StackOrientation.Horizontal
            };

            ListNameEntry = new DralevikEntry
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 12,
                Placeholder = AppResources.NewListName,
                ReturnType = ReturnType.Done
            };
            ListNameEntry.SetBinding(Entry.ReturnCommandProperty, "CreateNewListCommand");
            ListNameEntry.SetBinding(Entry.TextProperty, "ListName.Value");
            ListNameEntry.Unfocused += OnEntryUnfocused;
            entryLayout.Children.Add(ListNameEntry);

            AddToListButton = new ImageButton
            {
                WidthRequest = 34,
                HeightRequest = 34,
                Padding = new Thickness(8),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                CornerRadius = 5,
                Source = "checkmark",
                Style = GetResource<Style>("MainBlueBackgroundColorStyle")
            };
            AddToListButton.Clicked += OnSaveListClicked;
            entryLayout.Children.Add(AddToListButton);

            EntryContainer.Content = entryLayout;

            var listNameErrorLabel = new Label
            {
                Margin = new Thickness(5, 0, 0, 0),
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Start,
                FontSize = 12,
                TextColor = Color.FromHex("#F4438E")
            };
            listNameErrorLabel.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("ListName.IsValid", converter: GetResource<IValueConverter>("BooleanInverter")));
            listNameErrorLabel.SetDynamicResource(Label.FontFamilyProperty, "DynamicLightFontName");
            listNameErrorLabel.SetBinding(Label.TextProperty, "ListName.Error");

            ParentFlexContainer = new StackLayout
            {
                Children = { EntryContainer, listNameErrorLabel }
            };
            Grid.SetRow(ParentFlexContainer, 4);
            contentGrid.Children.Add(ParentFlexContainer);

            Collection = new CollectionView
            {
                HeightRequest = 50,
                Margin = new Thickness(0),
                HorizontalScrollBarVisibility = ScrollBarVisibility.Never,
                ItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Horizontal)
                {
                    SnapPointsAlignment = SnapPointsAlignment.Start,
                    SnapPointsType = SnapPointsType.MandatorySingle
                },
                ItemTemplate = new DataTemplate(LoadListItemTemplate)
            };
            Grid.SetRow(Collection, 4);
            Collection.SetBinding(VisualElement.IsVisibleProperty, "IsCollectionVisible");
            Collection.SetBinding(ItemsView.ItemsSourceProperty, "Items");
            Collection.PropertyChanged += OnCollectionPropertyChanged;
            var collectionTap = new TapGestureRecognizer();
            collectionTap.Tapped += OnOutsideClick;
            Collection.GestureRecognizers.Add(collectionTap);
            contentGrid.Children.Add(Collection);

            var notifyLabel = new Label
            {
                Margin = new Thickness(5, 0, 0, 0),
                FontSize = 14,
                Style = GetResource<Style>("SemiBoldPrimaryTextColorLabelStyle"),
                Text = AppResources.NotifyMeWhenDrops
            };

            var notifyItemsLayout = new StackLayout
            {
                HeightRequest = 50,
                Orientation = StackOrientation.Horizontal
            };
            notifyItemsLayout.SetBinding(BindableLayout.ItemsSourceProperty, "NotifyItems");
            BindableLayout.SetItemTemplate(notifyItemsLayout, new DataTemplate(LoadNotifyItemTemplate));

            var notifySection = new StackLayout
            {
                Margin = new Thickness(0, 5, 0, 15),
                Spacing = 5,
                Children = { notifyLabel, notifyItemsLayout }
            };
            Grid.SetRow(notifySection, 5);
            notifySection.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("IsLoading", converter: GetResource<IValueConverter>("BooleanInverter")));
            contentGrid.Children.Add(notifySection);

            var loadingIndicator = new ActivityIndicator
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetRow(loadingIndicator, 4);
            loadingIndicator.SetBinding(VisualElement.IsVisibleProperty, "IsLoading");
            loadingIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsLoading");
            loadingIndicator.SetDynamicResource(ActivityIndicator.ColorProperty, "DynamicMainBlueColor");
            contentGrid.Children.Add(loadingIndicator);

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

            var newListCreatedLabel = new Label
            {
                Margin = new Thickness(5, 0),
                FontFamily = GetResource<string>("KarmaLightFontName"),
                FontSize = 12,
                Text = AppResources.NewListCreated,
                TextColor = GetResource<Color>("KarmaGrayColor2")
            };
            newListCreatedLabel.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleNewListCreated");

            var bottomLayout = new StackLayout
            {
                Children = { saveButton, newListCreatedLabel }
            };
            Grid.SetRow(bottomLayout, 6);
            contentGrid.Children.Add(bottomLayout);

            outerGrid.Children.Add(contentGrid);
            frame.Content = outerGrid;
            ContentLayout.Add(frame);
        }
    }
}
