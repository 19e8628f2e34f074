namespace Dralevik.Mobile.Pages.Native {
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using Xamarin.Forms;
    
    
    public partial class SelectListsNativeBottomSheet : NativeBottomSheet {
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent() {
            if (Xamarin.Forms.Internals.ResourceLoader.IsEnabled) {
                Xamarin.Forms.Internals.ResourceLoader.ResourceLoadingQuery query = new Xamarin.Forms.Internals.ResourceLoader.ResourceLoadingQuery();
                query.AssemblyName = typeof(SelectListsNativeBottomSheet).GetTypeInfo().Assembly.GetName();
                query.ResourcePath = "Pages/Native/SelectListsNativeBottomSheet.xaml";
                query.Instance = this;
                if (Xamarin.Forms.Internals.ResourceLoader.CanProvideContentFor(query)) {
                    __InitComponentRuntime();
                    return;
                }
            }
            if ((Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider != null)) {
                if ((Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider(this.GetType()) != null)) {
                    __InitComponentRuntime();
                    return;
                }
            }

            ResourceDictionary resourceDictionary = new ResourceDictionary();
            this.Resources = resourceDictionary;

            resourceDictionary.Add("KarmaLightFontName", new OnPlatform<string> {
                Platforms = {
                    new On { Platform = new List<string> { "iOS" }, Value = "Inter-Light" },
                    new On { Platform = new List<string> { "Android" }, Value = "KarmaLightFontName" }
                }
            });
            resourceDictionary.Add("KarmaRegularFontName", new OnPlatform<string> {
                Platforms = {
                    new On { Platform = new List<string> { "iOS" }, Value = "Inter-Regular" },
                    new On { Platform = new List<string> { "Android" }, Value = "KarmaRegularFontName" }
                }
            });
            resourceDictionary.Add("KarmaSemiBoldFontName", new OnPlatform<string> {
                Platforms = {
                    new On { Platform = new List<string> { "iOS" }, Value = "Inter-SemiBold" },
                    new On { Platform = new List<string> { "Android" }, Value = "KarmaSemiBoldFontNamed" }
                }
            });
            resourceDictionary.Add("KarmaBoldFontName", new OnPlatform<string> {
                Platforms = {
                    new On { Platform = new List<string> { "iOS" }, Value = "Inter-Bold" },
                    new On { Platform = new List<string> { "Android" }, Value = "KarmaBoldFontName" }
                }
            });
            resourceDictionary.Add("KarmaExtraBoldFontName", new OnPlatform<string> {
                Platforms = {
                    new On { Platform = new List<string> { "iOS" }, Value = "Inter-ExtraBold" },
                    new On { Platform = new List<string> { "Android" }, Value = "KarmaExtraBoldFontName" }
                }
            });
            resourceDictionary.Add("Inverter", new Dralevik.Mobile.Converters.BooleanInverter());
            resourceDictionary.Add("KarmaCheckmarkImageName", "karma_checkmark");
            resourceDictionary.Add("KarmaListActiveImageName", "karma_list_active");
            resourceDictionary.Add("KarmaSecondaryTextColor", new Color(0.3843137323856354, 0.4470588266849518, 0.6705882549285889, 1));
            resourceDictionary.Add("KarmaPrimaryTextColor", new Color(0.05098039284348488, 0.125490203499794, 0.3960784375667572, 1));
            resourceDictionary.Add("KarmaMainBlueColor", new Color(0.13333334028720856, 0.46666666865348816, 0.9647058844566345, 1));
            resourceDictionary.Add("KarmaLightBlueColor", new Color(0.9137254953384399, 0.9490196108818054, 1, 1));

            Style secondaryTextColorLabelStyle = new Style(typeof(Label)) { ApplyToDerivedTypes = true };
            secondaryTextColorLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = new Xamarin.Forms.Internals.DynamicResource("DynamicSecondaryTextColor") });
            resourceDictionary.Add("SecondaryTextColorLabelStyle", secondaryTextColorLabelStyle);

            Style primaryTextColorLabelStyle = new Style(typeof(Label)) { ApplyToDerivedTypes = true };
            primaryTextColorLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = new Xamarin.Forms.Internals.DynamicResource("DynamicPrimaryTextColor") });
            resourceDictionary.Add("PrimaryTextColorLabelStyle", primaryTextColorLabelStyle);

            Style mainBlueTextColorLabelStyle = new Style(typeof(Label)) { ApplyToDerivedTypes = true };
            mainBlueTextColorLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = new Xamarin.Forms.Internals.DynamicResource("DynamicMainBlueColor") });
            resourceDictionary.Add("MainBlueTextColorLabelStyle", mainBlueTextColorLabelStyle);

            Style mainBlueBackgroundColor = new Style(typeof(VisualElement)) { ApplyToDerivedTypes = true };
            mainBlueBackgroundColor.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = new Xamarin.Forms.Internals.DynamicResource("DynamicMainBlueColor") });
            resourceDictionary.Add("MainBlueBackgroundColor", mainBlueBackgroundColor);

            Style lightBlueBackgroundColor = new Style(typeof(VisualElement)) { ApplyToDerivedTypes = true };
            lightBlueBackgroundColor.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = new Xamarin.Forms.Internals.DynamicResource("DynamicLightBlueColor") });
            resourceDictionary.Add("LightBlueBackgroundColor", lightBlueBackgroundColor);

            Style lightSecondaryTextColorLabelStyle = new Style(typeof(Label)) {
                ApplyToDerivedTypes = true,
                BasedOn = secondaryTextColorLabelStyle,
                Class = "LightSecondaryTextColorLabelStyleClass"
            };
            lightSecondaryTextColorLabelStyle.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = new Xamarin.Forms.Internals.DynamicResource("DynamicLightFontName") });
            resourceDictionary.Add(lightSecondaryTextColorLabelStyle);

            Style extraBoldPrimaryTextColorLabelStyle = new Style(typeof(Label)) {
                ApplyToDerivedTypes = true,
                BasedOn = primaryTextColorLabelStyle,
                Class = "ExtraBoldPrimaryTextColorLabelStyleClass"
            };
            extraBoldPrimaryTextColorLabelStyle.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = new Xamarin.Forms.Internals.DynamicResource("DynamicExtraBoldFontName") });
            resourceDictionary.Add(extraBoldPrimaryTextColorLabelStyle);

            Style semiBoldMainBlueTextColorLabelStyle = new Style(typeof(Label)) {
                ApplyToDerivedTypes = true,
                BasedOn = mainBlueTextColorLabelStyle,
                Class = "SemiBoldMainBlueTextColorLabelStyleClass"
            };
            semiBoldMainBlueTextColorLabelStyle.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = new Xamarin.Forms.Internals.DynamicResource("DynamicSemiBoldFontName") });
            resourceDictionary.Add(semiBoldMainBlueTextColorLabelStyle);

            Style semiBoldMainBlueBackgroundButtonStyle = new Style(typeof(Button)) {
                ApplyToDerivedTypes = true,
                BasedOn = mainBlueBackgroundColor,
                Class = "SemiBoldMainBlueBackgroundButtonStyleClass"
            };
            semiBoldMainBlueBackgroundButtonStyle.Setters.Add(new Setter { Property = Button.TextColorProperty, Value = Color.White });
            semiBoldMainBlueBackgroundButtonStyle.Setters.Add(new Setter { Property = Button.FontFamilyProperty, Value = new Xamarin.Forms.Internals.DynamicResource("DynamicSemiBoldFontName") });
            resourceDictionary.Add(semiBoldMainBlueBackgroundButtonStyle);

            Style semiBoldLightBlueBackgroundButtonStyle = new Style(typeof(Button)) {
                ApplyToDerivedTypes = true,
                BasedOn = lightBlueBackgroundColor,
                Class = "SemiBoldLightBlueBackgroundButtonStyleClass"
            };
            semiBoldLightBlueBackgroundButtonStyle.Setters.Add(new Setter { Property = Button.TextColorProperty, Value = new Xamarin.Forms.Internals.DynamicResource("DynamicMainBlueColor") });
            semiBoldLightBlueBackgroundButtonStyle.Setters.Add(new Setter { Property = Button.FontFamilyProperty, Value = new Xamarin.Forms.Internals.DynamicResource("DynamicSemiBoldFontName") });
            resourceDictionary.Add(semiBoldLightBlueBackgroundButtonStyle);

            Style checkBoxEnabledStyle = new Style(typeof(Dralevik.Mobile.Controls.CustomCheckBox)) { Class = "CheckBoxEnabledStyleClass" };
            checkBoxEnabledStyle.Setters.Add(new Setter { Property = Dralevik.Mobile.Controls.CustomCheckBox.EnableImageSourceProperty, Value = new Xamarin.Forms.Internals.DynamicResource("DynamicCheckmarkImageName") });
            resourceDictionary.Add(checkBoxEnabledStyle);

            Style searchEntryStyle = new Style(typeof(Dralevik.Mobile.Controls.DralevikEntry)) {
                ApplyToDerivedTypes = true,
                Class = "SearchEntryStyleClass"
            };
            searchEntryStyle.Setters.Add(new Setter { Property = Entry.TextColorProperty, Value = new Xamarin.Forms.Internals.DynamicResource("DynamicPrimaryTextColor") });
            searchEntryStyle.Setters.Add(new Setter { Property = Entry.PlaceholderColorProperty, Value = new Xamarin.Forms.Internals.DynamicResource("DynamicSecondaryTextColor") });
            searchEntryStyle.Setters.Add(new Setter { Property = Entry.FontFamilyProperty, Value = new Xamarin.Forms.Internals.DynamicResource("DynamicLightFontName") });
            resourceDictionary.Add(searchEntryStyle);

            Grid rootGrid = new Grid();

            BoxView backgroundBoxView = new BoxView {
                Color = new Color(0.9686274528503418, 0.9686274528503418, 0.9686274528503418, 1),
                CornerRadius = new OnIdiom<CornerRadius> { Phone = new CornerRadius(20, 20, 0, 0), Tablet = new CornerRadius(20) }
            };
            rootGrid.Children.Add(backgroundBoxView);

            Grid contentGrid = new Grid {
                Padding = new Thickness(20, 0),
                RowSpacing = 0
            };
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(14) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(34) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(12) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(48) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new OnIdiom<GridLength> { Phone = new GridLength(48), Tablet = new GridLength(16) } });

            Label titleLabel = new Label {
                FontSize = 24,
                StyleClass = new List<string> { "ExtraBoldPrimaryTextColorLabelStyleClass" },
                Text = Dralevik.Mobile.Resources.AppResources.SaveTo
            };
            Grid.SetRow(titleLabel, 1);
            contentGrid.Children.Add(titleLabel);

            Dralevik.Mobile.Controls.PancakeView closeButtonView = new Dralevik.Mobile.Controls.PancakeView {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetRow(closeButtonView, 1);
            closeButtonView.SetValue(Dralevik.Mobile.Controls.PancakeView.CornerRadiusProperty, new CornerRadius(15));
            closeButtonView.SetValue(Dralevik.Mobile.Controls.PancakeView.ElevationProperty, 1);
            closeButtonView.SetValue(Dralevik.Mobile.Controls.PancakeView.ShadowColorProperty, new Color(0, 0, 0, 0.501960813999176));
            closeButtonView.SetValue(Dralevik.Mobile.Controls.PancakeView.ShadowCornerRadiusProperty, new CornerRadius(15));
            closeButtonView.SetValue(Dralevik.Mobile.Controls.PancakeView.ShadowOpacityProperty, 0.2f);
            TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += this.OnClose;
            closeButtonView.GestureRecognizers.Add(tapGestureRecognizer);
            Grid closeButtonGrid = new Grid { BackgroundColor = Color.Transparent };
            closeButtonGrid.Children.Add(new BoxView {
                WidthRequest = 30,
                HeightRequest = 30,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                CornerRadius = new CornerRadius(15),
                Color = Color.White
            });
            closeButtonGrid.Children.Add(new Image {
                WidthRequest = 8,
                HeightRequest = 8,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Source = "close_btn"
            });
            closeButtonView.Content = closeButtonGrid;
            contentGrid.Children.Add(closeButtonView);

            Frame listsFrame = new Frame {
                BackgroundColor = Color.White,
                BorderColor = Color.Transparent,
                CornerRadius = 10,
                HasShadow = false
            };
            Grid.SetRow(listsFrame, 3);
            Grid.SetRowSpan(listsFrame, 5);
            contentGrid.Children.Add(listsFrame);

            StackLayout myListsHeader = new StackLayout {
                Padding = new Thickness(20, 20, 20, 0),
                Orientation = StackOrientation.Horizontal,
                Spacing = 10
            };
            Grid.SetRow(myListsHeader, 3);
            Image listActiveImage = new Image {
                WidthRequest = 20,
                HeightRequest = 20
            };
            listActiveImage.SetDynamicResource(Image.SourceProperty, "DynamicListActiveImageName");
            myListsHeader.Children.Add(listActiveImage);
            Label myListsLabel = new Label {
                VerticalTextAlignment = TextAlignment.Center,
                StyleClass = new List<string> { "SemiBoldMainBlueTextColorLabelStyleClass" },
                Text = Dralevik.Mobile.Resources.AppResources.MyLists,
                FontSize = new OnPlatform<double> {
                    Platforms = {
                        new On { Platform = new List<string> { "Android" }, Value = 14d },
                        new On { Platform = new List<string> { "iOS" }, Value = 16d }
                    }
                }
            };
            myListsHeader.Children.Add(myListsLabel);
            contentGrid.Children.Add(myListsHeader);

            Dralevik.Mobile.Controls.PancakeView listNameView = new Dralevik.Mobile.Controls.PancakeView {
                HeightRequest = 34,
                Margin = new Thickness(20, 0),
                Padding = new Thickness(10, 0),
                BackgroundColor = new Color(0.95686274766922, 0.9607843160629272, 0.9686274528503418, 1)
            };
            Grid.SetRow(listNameView, 5);
            listNameView.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsEntryVisible"));
            listNameView.SetValue(Dralevik.Mobile.Controls.PancakeView.CornerRadiusProperty, new CornerRadius(6));
            DataTrigger validNameTrigger = new DataTrigger(typeof(Dralevik.Mobile.Controls.PancakeView)) {
                Binding = new Binding("ListName.IsValid"),
                Value = "True"
            };
            validNameTrigger.Setters.Add(new Setter { Property = Dralevik.Mobile.Controls.PancakeView.BorderThicknessProperty, Value = 0f });
            validNameTrigger.Setters.Add(new Setter { Property = Dralevik.Mobile.Controls.PancakeView.BorderColorProperty, Value = Color.Transparent });
            listNameView.Triggers.Add(validNameTrigger);
            DataTrigger invalidNameTrigger = new DataTrigger(typeof(Dralevik.Mobile.Controls.PancakeView)) {
                Binding = new Binding("ListName.IsValid"),
                Value = "False"
            };
            invalidNameTrigger.Setters.Add(new Setter { Property = Dralevik.Mobile.Controls.PancakeView.BorderThicknessProperty, Value = 1f });
            invalidNameTrigger.Setters.Add(new Setter { Property = Dralevik.Mobile.Controls.PancakeView.BorderColorProperty, Value = new Color(0.9803921580314636, 0.3764705955982208, 0.4901960790157318, 1) });
            listNameView.Triggers.Add(invalidNameTrigger);

            Dralevik.Mobile.Controls.DralevikEntry listNameEntry = new Dralevik.Mobile.Controls.DralevikEntry();
            listNameEntry.SetValue(Entry.FontSizeProperty, 12d);
            listNameEntry.SetValue(Entry.PlaceholderProperty, Dralevik.Mobile.Resources.AppResources.NewListName);
            listNameEntry.SetBinding(Entry.ReturnCommandProperty, new Binding("CreateNewListCommand"));
            listNameEntry.SetValue(Entry.ReturnTypeProperty, ReturnType.Done);
            listNameEntry.SetBinding(Entry.TextProperty, new Binding("ListName.Value"));
            if (listNameEntry.StyleId == null) {
                listNameEntry.StyleId = "ListNameEntry";
            }
            listNameView.Content = listNameEntry;
            contentGrid.Children.Add(listNameView);

            IValueConverter inverter = (IValueConverter)resourceDictionary["Inverter"];

            Button createListButton = new Button {
                Margin = new Thickness(20, 0),
                CornerRadius = 6,
                FontSize = 12,
                StyleClass = new List<string> { "SemiBoldLightBlueBackgroundButtonStyleClass" },
                Text = Dralevik.Mobile.Resources.AppResources.CreateNewList
            };
            Grid.SetRow(createListButton, 5);
            createListButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsEntryVisible", converter: inverter));
            createListButton.Clicked += this.OnCreateListClicked;
            createListButton.SetBinding(Button.CommandProperty, new Binding("ShowEntryCommand"));
            contentGrid.Children.Add(createListButton);

            Label listNameErrorLabel = new Label {
                Margin = new Thickness(20, 0),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Start,
                FontSize = 10,
                TextColor = new Color(0.9803921580314636, 0.3764705955982208, 0.4901960790157318, 1)
            };
            Grid.SetRow(listNameErrorLabel, 6);
            listNameErrorLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("ListName.IsValid", converter: inverter));
            listNameErrorLabel.SetDynamicResource(Label.FontFamilyProperty, "DynamicLightFontName");
            listNameErrorLabel.SetBinding(Label.TextProperty, new Binding("ListName.Error"));
            contentGrid.Children.Add(listNameErrorLabel);

            Dralevik.Mobile.Controls.RecycleListView listsCollection = new Dralevik.Mobile.Controls.RecycleListView();
            Grid.SetRow(listsCollection, 7);
            listsCollection.SetValue(View.MarginProperty, new Thickness(5, 14, 5, 5));
            listsCollection.SetValue(View.VerticalOptionsProperty, LayoutOptions.FillAndExpand);
            listsCollection.SetValue(VisualElement.BackgroundColorProperty, Color.White);
            listsCollection.SetValue(ListView.HasUnevenRowsProperty, true);
            listsCollection.SetBinding(ItemsView<Cell>.ItemsSourceProperty, new Binding("MyLists"));
            listsCollection.SetValue(ListView.RowHeightProperty, 44);
            listsCollection.SetValue(ListView.SelectionModeProperty, ListViewSelectionMode.None);
            listsCollection.SetValue(ListView.SeparatorVisibilityProperty, SeparatorVisibility.None);
            if (listsCollection.StyleId == null) {
                listsCollection.StyleId = "ListsCollection";
            }
            DataTemplate listItemTemplate = new DataTemplate();
            ListItemTemplateLoader templateLoader = new ListItemTemplateLoader();
            templateLoader.parentValues = new object[] { listItemTemplate, listsCollection, contentGrid, rootGrid, this };
            templateLoader.root = this;
            ((Xamarin.Forms.Internals.IDataTemplate)listItemTemplate).LoadTemplate = new Func<object>(templateLoader.LoadDataTemplate);
            listsCollection.SetValue(ItemsView<Cell>.ItemTemplateProperty, listItemTemplate);
            contentGrid.Children.Add(listsCollection);

            ActivityIndicator activityIndicator = new ActivityIndicator {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(activityIndicator, 7);
            activityIndicator.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsLoading"));
            activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("IsLoading"));
            activityIndicator.SetDynamicResource(ActivityIndicator.ColorProperty, "DynamicMainBlueColor");
            contentGrid.Children.Add(activityIndicator);

            Button saveButton = new Button {
                CornerRadius = 10,
                FontSize = 14,
                StyleClass = new List<string> { "SemiBoldMainBlueBackgroundButtonStyleClass" },
                Text = Dralevik.Mobile.Resources.AppResources.Save
            };
            Grid.SetRow(saveButton, 9);
            saveButton.Clicked += this.OnSaveButtonClicked;
            contentGrid.Children.Add(saveButton);

            rootGrid.Children.Add(contentGrid);

            Xamarin.Forms.Internals.INameScope nameScope = Xamarin.Forms.Internals.NameScope.GetNameScope(this);
            if ((nameScope == null)) {
                nameScope = new Xamarin.Forms.Internals.NameScope();
                Xamarin.Forms.Internals.NameScope.SetNameScope(this, nameScope);
            }
            nameScope.RegisterName("ListNameEntry", listNameEntry);
            nameScope.RegisterName("ListsCollection", listsCollection);
            this.ListNameEntry = listNameEntry;
            this.ListsCollection = listsCollection;

            this.ContentLayout.Add(rootGrid);
        }
    }
}
