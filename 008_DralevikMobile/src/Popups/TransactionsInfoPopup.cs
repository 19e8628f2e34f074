/*
 * Builds a popup showing word-wrapped formatted text inside a white panel added to the base
 * popup's content layout.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Xamarin.Forms;
using Dralevik.Mobile.Popups.Base;

namespace Dralevik.Mobile.Popups
{
    [ScreenName("transactions_info")]
    public class TransactionsInfoPopup : BasePopup<PopupResult>
    {
        public TransactionsInfoPopup() : base(PopupResult.None, null, 10)
        {
	        var label = new Label
	        {
		        LineBreakMode = LineBreakMode.WordWrap,
		        Margin = new Thickness(20)
	        };
	        // Text comes from the binding context's FormattedText property; without one the label
	        // stays empty.
	        label.SetBinding(Label.FormattedTextProperty, "FormattedText");

	        ContentLayout.Add(new ContentView
	        {
		        BackgroundColor = Color.White,
		        Content = label
	        });
        }
    }
}
