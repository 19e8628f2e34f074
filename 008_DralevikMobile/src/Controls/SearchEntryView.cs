/*
 * Wraps an entry, a search icon, a clear image and a filter label in a rounded pill, and exposes
 * them through bindable properties, commands and events. The entry's text is bound two-way to
 * Text, so typing, clearing and outside updates all meet there. Each text change shows or hides
 * the clear image, raises EntryTextChanged and then runs TextChangedCommand with the new text. The
 * search key runs SearchCommand with Text. Tapping the filter label flips SelectedFilter, and the
 * property-changed callback keeps the label's caption in step.
 */
using System;
using System.Windows.Input;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Resources;
using Xamarin.Forms;

namespace Dralevik.Mobile.Controls
{
    /// <summary>
    /// Search field with a clear button and an optional filter switch between all retailers and
    /// cashback retailers. Typing runs TextChangedCommand, the keyboard's search key runs
    /// SearchCommand, both with the current text.
    /// </summary>
    public class SearchEntryView : ContentView
    {
        /// <summary>
        /// Two-way by default, so a binding from a view model receives what the user types without
        /// setting Mode in XAML.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(SearchEntryView), null, BindingMode.TwoWay);

        public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(SearchEntryView), null);

        public static readonly BindableProperty TextChangedCommandProperty = BindableProperty.Create(nameof(TextChangedCommand), typeof(ICommand), typeof(SearchEntryView));

        public static readonly BindableProperty SearchCommandProperty = BindableProperty.Create(nameof(SearchCommand), typeof(ICommand), typeof(SearchEntryView));

        public static readonly BindableProperty IsVisibleFilterProperty = BindableProperty.Create(nameof(IsVisibleFilter), typeof(bool), typeof(SearchEntryView), false);

        /// <summary>
        /// The change callback runs only when the value actually changes, whether the change comes
        /// from a tap on the filter label or from a view model.
        /// </summary>
        public static readonly BindableProperty SelectedFilterProperty = BindableProperty.Create(nameof(SelectedFilter), typeof(AutocompleteFilter), typeof(SearchEntryView), AutocompleteFilter.All, BindingMode.TwoWay, propertyChanged: OnSelectedFilterChanged);

        public event EventHandler Cleared;

        public event EventHandler<FocusEventArgs> EntryFocused;

        public event EventHandler<TextChangedEventArgs> EntryTextChanged;

        public event EventHandler FilterTapped;

        private readonly DralevikEntry _entry;
        private readonly Image _clearButton;
        private readonly Label _filterLabel;

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public string Placeholder
        {
            get => (string)GetValue(PlaceholderProperty);
            set => SetValue(PlaceholderProperty, value);
        }

        public ICommand TextChangedCommand
        {
            get => (ICommand)GetValue(TextChangedCommandProperty);
            set => SetValue(TextChangedCommandProperty, value);
        }

        public ICommand SearchCommand
        {
            get => (ICommand)GetValue(SearchCommandProperty);
            set => SetValue(SearchCommandProperty, value);
        }

        public bool IsVisibleFilter
        {
            get => (bool)GetValue(IsVisibleFilterProperty);
            set => SetValue(IsVisibleFilterProperty, value);
        }

        public AutocompleteFilter SelectedFilter
        {
            get => (AutocompleteFilter)GetValue(SelectedFilterProperty);
            set => SetValue(SelectedFilterProperty, value);
        }

        public SearchEntryView()
        {
            var searchIcon = new Image
            {
                WidthRequest = 16,
                HeightRequest = 16,
                VerticalOptions = LayoutOptions.Center
            };
            searchIcon.SetDynamicResource(Image.SourceProperty, "DynamicSearchImageName");

            _entry = new DralevikEntry
            {
                FontSize = 14,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                ReturnType = ReturnType.Search
            };
            // Bound to this control's Text rather than to the BindingContext, so the entry's text
            // and Text stay equal in both directions.
            _entry.SetBinding(Entry.TextProperty, new Binding(nameof(Text), BindingMode.TwoWay, source: this));
            _entry.SetBinding(Entry.PlaceholderProperty, new Binding(nameof(Placeholder), source: this));
            _entry.TextChanged += OnEntryTextChanged;
            // Re-raised with this view as the sender, so listeners see the SearchEntryView instead
            // of the inner entry.
            _entry.Focused += (sender, args) => EntryFocused?.Invoke(this, args);
            _entry.Completed += OnEntryCompleted;

            _clearButton = new Image
            {
                WidthRequest = 16,
                HeightRequest = 16,
                VerticalOptions = LayoutOptions.Center,
                Source = "ic_secondary_close"
            };
            // The clear button shows only while there is text to clear.
            _clearButton.IsVisible = false;
            var clearTap = new TapGestureRecognizer();
            clearTap.Tapped += OnClearTapped;
            _clearButton.GestureRecognizers.Add(clearTap);

            _filterLabel = new Label
            {
                FontSize = 12,
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            _filterLabel.SetDynamicResource(Label.TextColorProperty, "DynamicMainBlueColor");
            _filterLabel.SetBinding(IsVisibleProperty, new Binding(nameof(IsVisibleFilter), source: this));
            var filterTap = new TapGestureRecognizer();
            filterTap.Tapped += OnFilterTapped;
            _filterLabel.GestureRecognizers.Add(filterTap);
            // Called once here because the property-changed callback does not fire for the default
            // value All; without this call the label would start empty.
            UpdateFilterLabel();

            var container = new PancakeView
            {
                HeightRequest = 36,
                CornerRadius = 18,
                Padding = new Thickness(12, 0),
                Content = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 8,
                    Children = { searchIcon, _entry, _clearButton, _filterLabel }
                }
            };
            container.SetDynamicResource(BackgroundColorProperty, "DynamicSearchBackgroundColor");

            Content = container;
        }

        /// <summary>
        /// Takes the focus away from the text field and so closes the keyboard.
        /// </summary>
        public new void Unfocus()
        {
            _entry.Unfocus();
        }

        private void OnEntryTextChanged(object sender, TextChangedEventArgs e)
        {
            // Null and empty both hide the image; for example, deleting the last character gives
            // an empty NewTextValue and hides it.
            _clearButton.IsVisible = !string.IsNullOrEmpty(e.NewTextValue);
            EntryTextChanged?.Invoke(this, e);

            // The new text is the argument to both CanExecute and Execute; a missing command, or
            // one that refuses, is skipped.
            if (TextChangedCommand?.CanExecute(e.NewTextValue) == true)
            {
                TextChangedCommand.Execute(e.NewTextValue);
            }
        }

        private void OnEntryCompleted(object sender, EventArgs e)
        {
            // Uses Text, which the two-way binding keeps equal to the entry's text, so the
            // argument is what is in the field when the key is pressed.
            if (SearchCommand?.CanExecute(Text) == true)
            {
                SearchCommand.Execute(Text);
            }
        }

        private void OnClearTapped(object sender, EventArgs e)
        {
            // Setting Text to empty flows through the binding into the entry and raises its
            // TextChanged. That hides the clear image and runs TextChangedCommand with the empty
            // string, all before Cleared is raised.
            Text = string.Empty;
            Cleared?.Invoke(this, EventArgs.Empty);
        }

        private void OnFilterTapped(object sender, EventArgs e)
        {
            // Every value other than All maps to All, and All maps to Cashback. Because
            // SelectedFilter is two-way, the new choice also reaches a bound view model.
            SelectedFilter = SelectedFilter == AutocompleteFilter.All ? AutocompleteFilter.Cashback : AutocompleteFilter.All;
            FilterTapped?.Invoke(this, EventArgs.Empty);
        }

        private static void OnSelectedFilterChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((SearchEntryView)bindable).UpdateFilterLabel();
        }

        /// <summary>
        /// Any filter other than Cashback shows the All caption.
        /// </summary>
        private void UpdateFilterLabel()
        {
            _filterLabel.Text = SelectedFilter == AutocompleteFilter.Cashback ? AppResources.Cashback : AppResources.All;
        }
    }
}
