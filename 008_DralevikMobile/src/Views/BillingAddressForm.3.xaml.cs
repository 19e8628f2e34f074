/*
 * Builds in code the view for one address suggestion row: a tappable two-row grid with the main
 * text, where the part matching the address entry's text is highlighted, the secondary text below
 * it, and an arrow icon spanning both rows. Tapping the row sends its suggestion item to the
 * form's SelectAddressCommand. Styles are looked up by key from the form up through its parents,
 * then in the application's resources.
 */
using Dralevik.Mobile.Controls.Highlight;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BillingAddressForm : Grid
	{
		public BillingAddressForm ()
		{
		}

		private View LoadAddressSuggestionTemplate ()
		{
			var grid = new Grid
			{
				Padding = new Thickness (0, 5),
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = GridLength.Star },
					new ColumnDefinition { Width = GridLength.Auto }
				},
				RowDefinitions =
				{
					new RowDefinition { Height = GridLength.Auto },
					new RowDefinition { Height = GridLength.Auto }
				},
				RowSpacing = 2
			};

			var tapGesture = new TapGestureRecognizer ();
			// The source is the form itself, because each row's own binding context is its
			// suggestion item, which has no such command.
			tapGesture.SetBinding (TapGestureRecognizer.CommandProperty, new Binding ("BindingContext.SelectAddressCommand", source: this));
			// The path "." passes the whole suggestion item as the command parameter.
			tapGesture.SetBinding (TapGestureRecognizer.CommandParameterProperty, new Binding ("."));
			grid.GestureRecognizers.Add (tapGesture);

			var mainTextLabel = new Label ();
			Grid.SetRow (mainTextLabel, 0);
			Grid.SetColumn (mainTextLabel, 0);
			mainTextLabel.SetValue (TextHighlightBehavior.DefaultStyleProperty, FindResource ("RegularPrimaryTextColorSpanStyle"));
			mainTextLabel.SetBinding (TextHighlightBehavior.FullTextProperty, new Binding ("StructuredFormatting.MainText"));
			mainTextLabel.SetValue (TextHighlightBehavior.HighlightedStyleProperty, FindResource ("SemiBoldPrimaryTextColorSpanStyle"));
			// Tracks the text typed in AddressEntry, so the matching part of the main text shows
			// in the semibold style.
			mainTextLabel.SetBinding (TextHighlightBehavior.HighlightedTextProperty, new Binding ("Text", source: AddressEntry));
			mainTextLabel.FontSize = 14;
			grid.Children.Add (mainTextLabel);

			var secondaryTextLabel = new Label ();
			Grid.SetRow (secondaryTextLabel, 1);
			Grid.SetColumn (secondaryTextLabel, 0);
			secondaryTextLabel.FontSize = 12;
			secondaryTextLabel.Style = (Style)FindResource ("RegularSecondaryLabelStyle");
			secondaryTextLabel.SetBinding (Label.TextProperty, new Binding ("StructuredFormatting.SecondaryText"));
			grid.Children.Add (secondaryTextLabel);

			var arrowImage = new Image
			{
				WidthRequest = 12,
				HeightRequest = 12,
				HorizontalOptions = LayoutOptions.End,
				VerticalOptions = LayoutOptions.Center,
				Source = ImageSource.FromFile ("autocomple_arrow")
			};
			Grid.SetRow (arrowImage, 0);
			// Spanning both rows keeps the arrow vertically centred across the two lines of text.
			Grid.SetRowSpan (arrowImage, 2);
			Grid.SetColumn (arrowImage, 1);
			grid.Children.Add (arrowImage);

			return grid;
		}

		private object FindResource (string key)
		{
			// The nearest element whose resources contain the key wins.
			for (Element element = this; element != null; element = element.Parent)
			{
				if (element is VisualElement visual && visual.Resources != null && visual.Resources.TryGetValue (key, out var value))
					return value;
			}
			// Reached only when no element in the chain defines the key.
			return Application.Current.Resources[key];
		}
	}
}
