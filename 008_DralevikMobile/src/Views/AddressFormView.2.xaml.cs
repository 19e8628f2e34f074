/*
 * Builds in code the row template for the view's address suggestions. Each row is a two-row grid:
 * the suggestion's main text on top, highlighted where it matches the address entry's text; its
 * secondary text beneath; and an arrow spanning both rows. Tapping a row sends that item to the
 * view's SelectAddressCommand. Styles are looked up in the owning view's resources first.
 */
using System.Linq;
using Dralevik.Mobile.Controls.Highlight;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AddressFormView : ContentView
	{
		public AddressFormView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// If the owner is null or lacks the key, the lookup falls back to the application
		/// dictionary's indexer, which throws when the key is absent there too.
		/// </summary>
		private static object FindResource(VisualElement owner, string key)
		{
			if (owner != null && owner.Resources != null && owner.Resources.TryGetValue(key, out var value))
			{
				return value;
			}

			return Application.Current.Resources[key];
		}

		private sealed partial class AddressItemTemplate
		{
			internal object LoadDataTemplate()
			{
				// Owner is null when no AddressFormView is among the parent values, and every
				// later owner lookup then falls back to application resources.
				var owner = parentValues.OfType<AddressFormView>().FirstOrDefault();

				var grid = new Grid
				{
					Padding = new Thickness(0, 5),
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

				var tapGesture = new TapGestureRecognizer();
				// The command comes from the owning view's binding context, while the parameter
				// "." is the row's own item.
				tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.SelectAddressCommand", source: owner));
				tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
				grid.GestureRecognizers.Add(tapGesture);

				var mainTextLabel = new Label();
				Grid.SetRow(mainTextLabel, 0);
				Grid.SetColumn(mainTextLabel, 0);
				mainTextLabel.SetValue(TextHighlightBehavior.DefaultStyleProperty, FindResource(owner, "RegularPrimaryTextColorSpanStyle"));
				mainTextLabel.SetBinding(TextHighlightBehavior.FullTextProperty, new Binding("StructuredFormatting.MainText"));
				mainTextLabel.SetValue(TextHighlightBehavior.HighlightedStyleProperty, FindResource(owner, "SemiBoldPrimaryTextColorSpanStyle"));
				// Binding to the entry's Text makes the highlighted span follow what the user
				// types.
				mainTextLabel.SetBinding(TextHighlightBehavior.HighlightedTextProperty, new Binding("Text", source: owner?.AddressEntry));
				mainTextLabel.FontSize = 14;
				grid.Children.Add(mainTextLabel);

				var secondaryTextLabel = new Label();
				Grid.SetRow(secondaryTextLabel, 1);
				Grid.SetColumn(secondaryTextLabel, 0);
				secondaryTextLabel.FontSize = 12;
				secondaryTextLabel.Style = (Style)FindResource(owner, "RegularSecondaryLabelStyle");
				secondaryTextLabel.SetBinding(Label.TextProperty, new Binding("StructuredFormatting.SecondaryText"));
				grid.Children.Add(secondaryTextLabel);

				var arrowImage = new Image
				{
					WidthRequest = 12,
					HeightRequest = 12,
					HorizontalOptions = LayoutOptions.End,
					VerticalOptions = LayoutOptions.Center,
					Source = "autocomple_arrow"
				};
				Grid.SetRow(arrowImage, 0);
				// Spanning both rows centres the arrow against the two text lines.
				Grid.SetRowSpan(arrowImage, 2);
				Grid.SetColumn(arrowImage, 1);
				grid.Children.Add(arrowImage);

				return grid;
			}
		}
	}
}
