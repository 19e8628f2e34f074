/*
 * A Grid that holds its own Xamarin.Forms DatePicker and exposes date range, selected date, format
 * and text colour as two-way bindable properties. When MaximumDate, MinimumDate or Date changes,
 * the OnPropertyChanged override copies the new value into that inner DatePicker. Format and
 * TextColor are only stored here. Callers raise the DateSet event through OnDateSet.
 */
using System;
using System.Runtime.CompilerServices;

using Xamarin.Forms;

namespace Dralevik.Mobile.Controls
{
    public class CustomDatePicker : Grid
    {
        /// <summary>
        /// Both bounds and Date default to default(DateTime), so they reach the inner picker only
        /// after a value is actually set.
        /// </summary>
        public static readonly BindableProperty MaximumDateProperty = BindableProperty.Create(
            propertyName: "MaximumDate",
            returnType: typeof(DateTime),
            declaringType: typeof(CustomDatePicker),
            defaultValue: default(DateTime),
            defaultBindingMode: BindingMode.TwoWay);

        public static readonly BindableProperty MinimumDateProperty = BindableProperty.Create(
            propertyName: "MinimumDate",
            returnType: typeof(DateTime),
            declaringType: typeof(CustomDatePicker),
            defaultValue: default(DateTime),
            defaultBindingMode: BindingMode.TwoWay);

        public static readonly BindableProperty DateProperty = BindableProperty.Create(
            propertyName: "Date",
            returnType: typeof(DateTime),
            declaringType: typeof(CustomDatePicker),
            defaultValue: default(DateTime),
            defaultBindingMode: BindingMode.TwoWay);

        public static readonly BindableProperty FormatProperty = BindableProperty.Create(
            propertyName: "Format",
            returnType: typeof(string),
            declaringType: typeof(CustomDatePicker),
            defaultValue: null,
            defaultBindingMode: BindingMode.TwoWay);

        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(
            propertyName: "TextColor",
            returnType: typeof(Color),
            declaringType: typeof(CustomDatePicker),
            defaultValue: default(Color),
            defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Created in the constructor and never replaced here, so the forwarding in
        /// OnPropertyChanged always finds it non-null once construction ends.
        /// </summary>
        public DatePicker DatePicker;
        /// <summary>
        /// Raised only by OnDateSet, not by changes to Date itself.
        /// </summary>
        public event EventHandler<DateChangedEventArgs> DateSet;

        public DateTime MaximumDate
        {
            get { return (DateTime)GetValue(MaximumDateProperty); }
            set { SetValue(MaximumDateProperty, value); }
        }
        public DateTime MinimumDate
        {
            get { return (DateTime)GetValue(MinimumDateProperty); }
            set { SetValue(MinimumDateProperty, value); }
        }
        public DateTime Date
        {
            get { return (DateTime)GetValue(DateProperty); }
            set { SetValue(DateProperty, value); }
        }
        public string Format
        {
            get { return (string)GetValue(FormatProperty); }
            set { SetValue(FormatProperty, value); }
        }
        public Color TextColor
        {
            get { return (Color)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }

        public CustomDatePicker()
        {
            DatePicker = new DatePicker();
        }

        /// <summary>
        /// Passes the caller's arguments through unchanged; with no subscribers the call does
        /// nothing.
        /// </summary>
        public void OnDateSet(DateChangedEventArgs e)
        {
            DateSet?.Invoke(this, e);
        }

        /// <summary>
        /// SetValue on the bindable properties ends here with the property's name; the base call
        /// comes first so PropertyChanged listeners and bindings still run.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // Matching on PropertyName copies each bound value into the inner picker in whatever
            // order the outer properties are set; other names, including Format and TextColor, are
            // not forwarded.
            if (propertyName == MaximumDateProperty.PropertyName)
                DatePicker.MaximumDate = MaximumDate;
            else if (propertyName == MinimumDateProperty.PropertyName)
                DatePicker.MinimumDate = MinimumDate;
            else if (propertyName == DateProperty.PropertyName)
                DatePicker.Date = Date;
        }
    }
}
