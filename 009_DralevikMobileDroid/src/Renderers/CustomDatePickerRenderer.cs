/*
 * Renders CustomDatePicker by adding the element's own DatePicker to its children on first attach.
 * It forwards each selection to OnDateSet with the time part removed.
 */
using Android.Content;
using Dralevik.Mobile.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: global::Xamarin.Forms.ExportRenderer(typeof(global::Dralevik.Mobile.Controls.CustomDatePicker), typeof(global::Dralevik.Mobile.Droid.Renderers.CustomDatePickerRenderer))]

namespace Dralevik.Mobile.Droid.Renderers
{
    public class CustomDatePickerRenderer : VisualElementRenderer<View>
    {
        /// <summary>
        /// Despite its name this is the Forms element, not a native view. It is null when the
        /// element is not a CustomDatePicker.
        /// </summary>
        CustomDatePicker Control => Element as CustomDatePicker;

        public CustomDatePickerRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<View> e)
        {
            base.OnElementChanged(e);

            // Wires up only on first attach, so the picker is added and subscribed once.
            if(e.NewElement != null && e.OldElement == null)
            {
                if(Control != null)
                {
                    Control.Children.Add(Control.DatePicker);
                    Control.DatePicker.DateSelected += DatePicker_DateSelected;
                }
            }
        }

        private void DatePicker_DateSelected(object sender, DateChangedEventArgs e)
        {
            // .Date drops the time of day. For example, 14:30 on a day becomes midnight of that
            // day.
            Control.OnDateSet(new DateChangedEventArgs(e.OldDate.Date, e.NewDate.Date));
        }
    }
}
