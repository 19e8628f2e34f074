/*
 * Shows a read-only field whose body is a view built from ItemTemplate for the current
 * SelectedItem, with a title above and an arrow image at the end. A change to either SelectedItem
 * or ItemTemplate rebuilds that body into _itemContainer through UpdateSelectedItemView. The
 * control itself never assigns SelectedItem. A tap only runs OpenCommand, so a new value has to
 * arrive from outside, for example through a binding.
 */
using System;
using System.Windows.Input;
using Dralevik.Mobile.Helpers;
using Xamarin.Forms;

namespace Dralevik.Mobile.Controls
{
    /// <summary>
    /// Field that shows the selected item through ItemTemplate under a title, with an arrow at
    /// the end; a tap runs OpenCommand, which opens the choice.
    /// </summary>
    public class DropDown : ContentView
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(DropDown), null);

        /// <summary>
        /// SelectedItem and ItemTemplate share OnItemChanged, so the view is rebuilt whichever of
        /// the two arrives last; setting them in either order gives the same result.
        /// </summary>
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(DropDown), null, propertyChanged: OnItemChanged);

        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(DropDown), null, propertyChanged: OnItemChanged);

        public static readonly BindableProperty OpenCommandProperty = BindableProperty.Create(nameof(OpenCommand), typeof(ICommand), typeof(DropDown));

        public static readonly BindableProperty HeightOfPancakeProperty = BindableProperty.Create(nameof(HeightOfPancake), typeof(double), typeof(DropDown), 40d);

        /// <summary>
        /// Holds the view built for the selected item; it is the only child replaced after
        /// construction.
        /// </summary>
        private readonly ContentView _itemContainer;

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public ICommand OpenCommand
        {
            get => (ICommand)GetValue(OpenCommandProperty);
            set => SetValue(OpenCommandProperty, value);
        }

        public double HeightOfPancake
        {
            get => (double)GetValue(HeightOfPancakeProperty);
            set => SetValue(HeightOfPancakeProperty, value);
        }

        public DropDown()
        {
            var titleLabel = new Label
            {
                FontSize = 12,
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Style = ResourcesHelper.GetResource<Style>("SemiBoldPrimaryTextColorLabelStyle")
            };
            // Bound with this control as source, since the inner views inherit the page's binding
            // context.
            titleLabel.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));

            _itemContainer = new ContentView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center
            };

            var arrow = new Image
            {
                WidthRequest = 12,
                HeightRequest = 12,
                Margin = new Thickness(0, 0, 20, 0),
                VerticalOptions = LayoutOptions.Center
            };
            // The arrow follows a resource key, so replacing that resource changes the image
            // without touching this control.
            arrow.SetDynamicResource(Image.SourceProperty, "DynamicDropDownArrowImageName");

            var frame = new PancakeView
            {
                Style = ResourcesHelper.GetResource<Style>("EntryPancakeKarmaStyle"),
                Content = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Children = { _itemContainer, arrow }
                }
            };
            // The frame's height follows HeightOfPancake, which is 40 unless set.
            frame.SetBinding(HeightRequestProperty, new Binding(nameof(HeightOfPancake), source: this));

            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += OnTapped;
            frame.GestureRecognizers.Add(tapGestureRecognizer);

            Content = new StackLayout
            {
                Spacing = 8,
                Children = { titleLabel, frame }
            };
        }

        private static void OnItemChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((DropDown)bindable).UpdateSelectedItemView();
        }

        /// <summary>
        /// The template's view is built again for each newly selected item.
        /// </summary>
        private void UpdateSelectedItemView()
        {
            // With either piece missing there is nothing to draw, so any earlier view is cleared
            // rather than left showing a stale item.
            if (ItemTemplate == null || SelectedItem == null)
            {
                _itemContainer.Content = null;
                return;
            }

            // A DataTemplateSelector is asked for a template per item, so different item types can
            // get different layouts.
            var template = ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(SelectedItem, this) : ItemTemplate;
            // A template whose content is not a View, such as a cell, yields null here and leaves
            // the container empty.
            var view = template.CreateContent() as View;
            if (view != null)
            {
                // The item becomes the view's binding context, so the template's bindings read
                // from the selected item.
                view.BindingContext = SelectedItem;
            }

            _itemContainer.Content = view;
        }

        private void OnTapped(object sender, EventArgs e)
        {
            // Taps are ignored while the control is disabled, or when OpenCommand is missing or
            // refuses. The command always receives null.
            if (IsEnabled && OpenCommand?.CanExecute(null) == true)
            {
                OpenCommand.Execute(null);
            }
        }
    }
}
