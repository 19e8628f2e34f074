/*
 * A Xamarin.Forms control that shows a titled horizontal row of option items and exposes Title,
 * ItemsSource and SelectCommand as bindable properties. When the items list is first assigned, it
 * finds the first selected option and scrolls that option's child view into sight. A
 * property-changed handler capitalizes the first character of a label's text whenever that text
 * changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Styles;
using Xamarin.Forms;

namespace Dralevik.Mobile.Controls
{
    public partial class PropertiesHorizontalList
    {
        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(nameof(Title), typeof(string), typeof(PropertiesHorizontalList));

        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable<TagPropertyOptionModel>), typeof(PropertiesHorizontalList), propertyChanged: OnItemSourcePropertyChanged);

        public static readonly BindableProperty SelectCommandProperty =
            BindableProperty.Create(nameof(SelectCommand), typeof(ICommand), typeof(PropertiesHorizontalList));

        public PropertiesHorizontalList()
        {
            // The styles are added before InitializeComponent so they are already in Resources
            // when the XAML is loaded.
            this.Resources.Add(new TormeTorExtensionStyles());
            InitializeComponent();
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public IEnumerable<TagPropertyOptionModel> ItemsSource
        {
            get => (IEnumerable<TagPropertyOptionModel>)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public ICommand SelectCommand
        {
            get => (ICommand)GetValue(SelectCommandProperty);
            set => SetValue(SelectCommandProperty, value);
        }

        private static async void OnItemSourcePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            // Scrolling happens only on the first assignment, when the old value is null, and only
            // if the new value is a concrete List; later reassignments and other enumerable types
            // skip it.
            if (bindable is PropertiesHorizontalList control && oldvalue == null
                && newvalue is List<TagPropertyOptionModel> items)
            {
                // If nothing is selected, FirstOrDefault yields null, IndexOf returns -1 and
                // scrolling is skipped. For items [A, B(selected), C], n is 1, which relies on
                // OptionsList children matching the items in order.
                int n = items.IndexOf(items.FirstOrDefault(x => x.IsSelected));
                if (n != -1)
                {
                    var selectedElement = control.OptionsList.Children[n];
                    await Task.Delay(100);
                    await control.ScrollView.ScrollToAsync(selectedElement, ScrollToPosition.MakeVisible, true);
                }
            }
        }

        private void TitlePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == Label.TextProperty.PropertyName)
            {
                if (sender is Label label)
                {
                    // Writing Text back raises this handler again for the same property.
                    label.Text = label.Text.FirstCharToUpper();
                }
            }
        }
    }
}
