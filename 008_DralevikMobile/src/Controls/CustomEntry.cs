/*
 * Builds a labelled text field: a title label stacked over a DralevikEntry inside a
 * KarmaEntryContainer, all kept in step with the control's own bindable properties. Every inner
 * binding names this control as its source. Values a page binds onto CustomEntry therefore flow
 * down to the inner views, and typed text flows back up through Text. Text changes also reach
 * TextChangedCommand directly from the entry's event.
 */
using System.Windows.Input;
using Dralevik.Mobile.Helpers;
using Xamarin.Forms;

namespace Dralevik.Mobile.Controls
{
    /// <summary>
    /// Form field: a title above a rounded frame holding the entry. The frame's border turns
    /// pink while IsValid is false, and each change of the text runs TextChangedCommand.
    /// </summary>
    public class CustomEntry : ContentView
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(CustomEntry), null);

        /// <summary>
        /// Two-way by default, so a page binding on Text gets the typed text written back without
        /// asking for it. The inner entry binds two-way to this property, which completes the chain
        /// entry → Text → view model.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(CustomEntry), null, BindingMode.TwoWay);

        public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(CustomEntry), null);

        /// <summary>
        /// Starts true, so the frame shows its normal border until a binding reports the input as
        /// invalid.
        /// </summary>
        public static readonly BindableProperty IsValidProperty = BindableProperty.Create(nameof(IsValid), typeof(bool), typeof(CustomEntry), true);

        /// <summary>
        /// Height given to the frame around the entry; 40 unless set.
        /// </summary>
        public static readonly BindableProperty HeightOfPancakeProperty = BindableProperty.Create(nameof(HeightOfPancake), typeof(double), typeof(CustomEntry), 40d);

        public static readonly BindableProperty TextChangedCommandProperty = BindableProperty.Create(nameof(TextChangedCommand), typeof(ICommand), typeof(CustomEntry));

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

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

        public bool IsValid
        {
            get => (bool)GetValue(IsValidProperty);
            set => SetValue(IsValidProperty, value);
        }

        public double HeightOfPancake
        {
            get => (double)GetValue(HeightOfPancakeProperty);
            set => SetValue(HeightOfPancakeProperty, value);
        }

        public ICommand TextChangedCommand
        {
            get => (ICommand)GetValue(TextChangedCommandProperty);
            set => SetValue(TextChangedCommandProperty, value);
        }

        public CustomEntry()
        {
            var titleLabel = new Label
            {
                FontSize = 12,
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Style = ResourcesHelper.GetResource<Style>("SemiBoldPrimaryTextColorLabelStyle")
            };
            // The source is this control because the inner views inherit the page's binding
            // context. Without it, Title would be looked up on the view model instead of on
            // CustomEntry.
            titleLabel.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));

            var entry = new DralevikEntry
            {
                FontSize = 14,
                VerticalOptions = LayoutOptions.Center
            };
            entry.SetBinding(Entry.TextProperty, new Binding(nameof(Text), BindingMode.TwoWay, source: this));
            entry.SetBinding(Entry.PlaceholderProperty, new Binding(nameof(Placeholder), source: this));
            // Disabling the whole control also disables typing in the entry.
            entry.SetBinding(IsEnabledProperty, new Binding(nameof(IsEnabled), source: this));
            entry.TextChanged += (sender, args) =>
            {
                // Both CanExecute and Execute receive the new text. With no command bound, the
                // null check makes this a no-op.
                if (TextChangedCommand?.CanExecute(args.NewTextValue) == true)
                {
                    TextChangedCommand.Execute(args.NewTextValue);
                }
            };

            var frame = new KarmaEntryContainer
            {
                Padding = new Thickness(20, 0),
                Content = entry
            };
            frame.SetBinding(HeightRequestProperty, new Binding(nameof(HeightOfPancake), source: this));
            // Forwards IsValid to the container, whose property-changed callback recolours its
            // border.
            frame.SetBinding(KarmaEntryContainer.IsValidProperty, new Binding(nameof(IsValid), source: this));

            Content = new StackLayout
            {
                Spacing = 8,
                Children = { titleLabel, frame }
            };
        }
    }
}
