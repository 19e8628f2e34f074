/*
 * Builds a bottom-sheet popup in code where the user picks lists and can type a name to create a
 * new one. Its controls bind to properties of an unseen binding context: Items fills the list
 * area, and ListName feeds the entry, its border colour and its error text. The save button closes
 * the popup with Ok. On first display, a tip points at the list area, and a stored flag stops it
 * from appearing again.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Pages;
using Dralevik.Mobile.Popups.Base;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Xamarin.Forms;
using Plugin.Settings;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.Popups
{
    [ScreenName("bulk_list")]
    public partial class AddToListPopup : BasePopup<PopupResult>
    {
        private AddToListPopup Root;
        /// <summary>
        /// Last row of the content grid; it starts at zero height.
        /// </summary>
        private RowDefinition BottomSpacingRow;
        private ScrollView Collection;
        private DralevikEntry ListNameEntry;
        private ImageButton AddToListButton;

        /// <summary>
        /// A bottom sheet; any dismissal that is not a save ends with Cancel.
        /// </summary>
        public AddToListPopup() : base(PopupResult.Cancel, new BottomPopupStrategy(0.8), 10)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Every Resource lookup throws KeyNotFoundException for a missing key, so a missing style
        /// or colour fails while the popup is being constructed.
        /// </summary>
        private void InitializeComponent()
        {
            // TryGetValue also searches the merged dictionaries (the font names sit in one merged
            // into the styles); the indexer does not.
            T Resource<T>(string key) => Application.Current.Resources.TryGetValue(key, out var value)
                ? (T)value
                : throw new System.Collections.Generic.KeyNotFoundException(key);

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

            var container = new Grid { VerticalOptions = LayoutOptions.FillAndExpand };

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
            container.Children.Add(background);

            BottomSpacingRow = new RowDefinition { Height = new GridLength(0) };

            var content = new Grid
            {
                Padding = new Thickness(20, 0),
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = new GridLength(10) },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = new GridLength(34) },
                    BottomSpacingRow
                }
            };

            var grabber = new BoxView
            {
                WidthRequest = 35,
                HeightRequest = 4,
                Margin = new Thickness(0, 10, 0, 0),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start,
                BackgroundColor = Resource<Color>("KarmaLightGrayColor"),
                CornerRadius = new CornerRadius(2)
            };
            content.Children.Add(grabber);

            var confirmationImage = new Image
            {
                WidthRequest = 65,
                HeightRequest = 65,
                Margin = new Thickness(0, 34, 0, 0),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start,
                Source = "ic_multiselect_addtolist_confirmation"
            };
            content.Children.Add(confirmationImage);

            var titleLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Style = Resource<Style>("SemiBoldPrimaryTextColorLabelStyle"),
                Text = AppResources.AddToListTitle,
                Margin = new OnPlatform<Thickness>
                {
                    Platforms =
                    {
                        new On { Platform = new[] { Device.iOS }, Value = new Thickness(20, 10, 20, 0) },
                        new On { Platform = new[] { Device.Android }, Value = new Thickness(15, 10, 15, 0) }
                    }
                },
                FontSize = new OnPlatform<double>
                {
                    Platforms =
                    {
                        new On { Platform = new[] { Device.iOS }, Value = 18d },
                        new On { Platform = new[] { Device.Android }, Value = 17d }
                    }
                }
            };
            Grid.SetRow(titleLabel, 1);
            content.Children.Add(titleLabel);

            var myListsLabel = new Label
            {
                Margin = new Thickness(5, 5, 0, 5),
                FontSize = 14,
                Style = Resource<Style>("SemiBoldPrimaryTextColorLabelStyle"),
                Text = AppResources.MyLists
            };
            Grid.SetRow(myListsLabel, 3);
            content.Children.Add(myListsLabel);

            var manageListsLabel = new Label
            {
                Margin = new Thickness(0, 5, 5, 5),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                IsVisible = false,
                FontSize = 10,
                Style = Resource<Style>("RegularMainBlueTextColorLabelStyle"),
                Text = AppResources.ManageLists
            };
            var manageListsTap = new TapGestureRecognizer();
            manageListsTap.SetBinding(TapGestureRecognizer.CommandProperty, "ManageListsCommand");
            manageListsLabel.GestureRecognizers.Add(manageListsTap);
            Grid.SetRow(manageListsLabel, 3);
            content.Children.Add(manageListsLabel);

            Collection = new ScrollView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = ScrollOrientation.Vertical,
                VerticalScrollBarVisibility = ScrollBarVisibility.Never
            };
            Grid.SetRow(Collection, 4);

            var listsStack = new StackLayout
            {
                Padding = new Thickness(0, 5, 0, 0),
                Spacing = 3
            };

            var newListPanel = new PancakeView
            {
                HeightRequest = 40,
                Margin = new Thickness(5, 0),
                Padding = new Thickness(10, 0, 0, 0),
                BackgroundColor = Color.White,
                BorderColor = Resource<Color>("KarmaMainBlueColor")
            };
            newListPanel.SetBinding(VisualElement.IsVisibleProperty, "IsEntryVisible");
            newListPanel.SetValue(PancakeView.BorderThicknessProperty, 1.5f);
            newListPanel.SetValue(PancakeView.CornerRadiusProperty, new CornerRadius(6));
            newListPanel.PropertyChanged += OnNewListPanelPropertyChanged;

            var validNameTrigger = new DataTrigger(typeof(PancakeView))
            {
                Binding = new Binding("ListName.IsValid"),
                Value = true
            };
            validNameTrigger.Setters.Add(new Setter
            {
                Property = PancakeView.BorderColorProperty,
                Value = Resource<Color>("KarmaMainBlueColor")
            });
            newListPanel.Triggers.Add(validNameTrigger);

            var invalidNameTrigger = new DataTrigger(typeof(PancakeView))
            {
                Binding = new Binding("ListName.IsValid"),
                Value = false
            };
            invalidNameTrigger.Setters.Add(new Setter
            {
                Property = PancakeView.BorderColorProperty,
                Value = Color.FromHex("#FA607D")
            });
            newListPanel.Triggers.Add(invalidNameTrigger);

            var newListRow = new StackLayout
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
            newListRow.Children.Add(ListNameEntry);

            AddToListButton = new ImageButton
            {
                WidthRequest = 34,
                HeightRequest = 34,
                Padding = new Thickness(8),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                CornerRadius = 5,
                Source = "checkmark",
                Style = Resource<Style>("MainBlueBackgroundColorStyle")
            };
            AddToListButton.SetBinding(ImageButton.CommandProperty, "CreateNewListCommand");
            AddToListButton.Clicked += OnSaveListClicked;
            newListRow.Children.Add(AddToListButton);

            newListPanel.Content = newListRow;
            listsStack.Children.Add(newListPanel);

            var listNameErrorLabel = new Label
            {
                Margin = new Thickness(5, 0, 0, 0),
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Start,
                FontSize = 12,
                TextColor = Color.FromHex("#F4438E")
            };
            listNameErrorLabel.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("ListName.IsValid", converter: Resource<IValueConverter>("BooleanInverter")));
            listNameErrorLabel.SetDynamicResource(Label.FontFamilyProperty, "DynamicLightFontName");
            listNameErrorLabel.SetBinding(Label.TextProperty, "ListName.Error");
            listsStack.Children.Add(listNameErrorLabel);

            var listsLayout = new FlexLayout
            {
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                AlignItems = FlexAlignItems.Stretch,
                JustifyContent = FlexJustify.Start,
                Wrap = FlexWrap.Wrap
            };
            listsLayout.SetBinding(BindableLayout.ItemsSourceProperty, "Items");
            var itemTemplateLoader = new ListItemTemplateLoader { root = this };
            BindableLayout.SetItemTemplate(listsLayout, new DataTemplate(itemTemplateLoader.LoadDataTemplate));
            listsStack.Children.Add(listsLayout);

            Collection.Content = listsStack;
            content.Children.Add(Collection);

            var loadingIndicator = new ActivityIndicator
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            loadingIndicator.SetBinding(VisualElement.IsVisibleProperty, "IsLoading");
            loadingIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsLoading");
            loadingIndicator.SetDynamicResource(ActivityIndicator.ColorProperty, "DynamicMainBlueColor");
            Grid.SetRow(loadingIndicator, 4);
            content.Children.Add(loadingIndicator);

            var footer = new StackLayout();
            Grid.SetRow(footer, 5);

            var saveButton = new Button
            {
                Margin = new Thickness(5, 10, 5, 0),
                CornerRadius = 10,
                FontSize = 14,
                Style = Resource<Style>("SemiBoldMainBlueBackgroundButtonStyle")
            };
            saveButton.Clicked += OnSaveButtonClicked;
            saveButton.SetBinding(Button.TextProperty, "ButtonText");
            footer.Children.Add(saveButton);

            var newListCreatedLabel = new Label
            {
                Margin = new Thickness(5, 0),
                FontFamily = Resource<string>("KarmaLightFontName"),
                FontSize = 12,
                Text = AppResources.NewListCreated,
                TextColor = Resource<Color>("KarmaGrayColor2")
            };
            newListCreatedLabel.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleNewListCreated");
            footer.Children.Add(newListCreatedLabel);

            content.Children.Add(footer);

            container.Children.Add(content);
            frame.Content = container;
            ContentLayout.Add(frame);
        }
        
        protected override void OnLoadAnimationEnded()
        {
            base.OnLoadAnimationEnded();

            // The tip shows only when the stored flag is missing, not a valid bool string, or
            // false.
            if (!bool.TryParse(CrossSettings.Current.GetValueOrDefault("CreateNewListTipOpened", false.ToString()), out var tipWasOpened) || !tipWasOpened)
            {
                ShowTooltip(Collection, AppResources.CreateNewListTip);

                // The flag is written even when ShowTooltip displays nothing, so the tip is never
                // retried.
                CrossSettings.Current.AddOrUpdateValue("CreateNewListTipOpened", true.ToString());
            }
        }

        private void OnNewListPanelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Showing the new-list panel puts the cursor in its entry.
            if (e.PropertyName == nameof(IsVisible) && ((View)sender).IsVisible && !ListNameEntry.IsFocused)
            {
                ListNameEntry.Focus();
            }
        }

        private void OnSaveButtonClicked(object sender, EventArgs eventArgs)
        {
            TrackClickEvent("save");
            // Ok tells the caller to add the items to the selected lists.
            Close(PopupResult.Ok);
        }

        /// <summary>
        /// Runs alongside the CreateNewListCommand bound to the same button.
        /// </summary>
        private async void OnSaveListClicked(object sender, EventArgs eventArgs)
        {
            ListNameEntry.Unfocus();
            // A new list is inserted at the top, so the view scrolls back there.
            await Collection.ScrollToAsync(0, 0, true);
        }

        private void ShowTooltip(VisualElement target, string text)
        {
            // The tooltip is anchored to the page on top of the navigation stack; if that page is
            // not a BaseContentPage, nothing is shown.
            if (Application.Current?.MainPage.Navigation.NavigationStack.LastOrDefault() is BaseContentPage page)
            {
                DependencyService.Container.Resolve<ITooltipService>().ShowTooltip(page, target, new TooltipSettings
                {
                    CornerRadius = 10,
                    Description = text
                });
            }
        }
    }
}
