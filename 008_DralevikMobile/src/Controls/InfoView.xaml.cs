/*
 * Defines a reusable Xamarin.Forms control whose title, text, icon and tap command are bindable
 * properties that XAML can bind or set. A private handler re-raises taps as the public Tapped
 * event.
 */
using System;
using System.Windows.Input;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Controls
{
    public partial class InfoView
    {
        /// <summary>
        /// Each property is created without a default value, so its getter returns null until set;
        /// the getters cast with as, so a value of another type also reads as null.
        /// </summary>
        public static readonly BindableProperty TapCommandProperty = BindableProperty.Create(nameof(TapCommand), typeof(ICommand), typeof(InfoView));
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(InfoView));
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(InfoView));
        public static readonly BindableProperty IconProperty = BindableProperty.Create(nameof(Icon), typeof(string), typeof(InfoView));

        public InfoView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Raised only through OnTapped; nothing in this code executes TapCommand.
        /// </summary>
        public event EventHandler Tapped;

        public ICommand TapCommand
        {
            get => GetValue(TapCommandProperty) as ICommand;
            set => SetValue(TapCommandProperty, value);
        }

        public string Title
        {
            get => GetValue(TitleProperty) as string;
            set => SetValue(TitleProperty, value);
        }

        public string Text
        {
            get => GetValue(TextProperty) as string;
            set => SetValue(TextProperty, value);
        }

        public string Icon
        {
            get => GetValue(IconProperty) as string;
            set => SetValue(IconProperty, value);
        }

        /// <summary>
        /// Passes on the original sender and arguments, and does nothing when no handler is
        /// subscribed.
        /// </summary>
        void OnTapped(object sender, EventArgs e) => Tapped?.Invoke(sender, e);
    }
}
