/*
 * Builds, in code, the item template for the popup's list of choices. Each item becomes a rounded
 * 40-unit card whose colours and font follow data triggers on the item's IsDefault and IsSelected
 * values. A tap on the card sends the item to the SelectCommand of the element named Root. Colours
 * and fonts come from GetResource, and Root is found by FindByName. Both lookups walk
 * parentValues.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Popups.Base;
using Dralevik.Mobile.ViewModels.Base;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Dralevik.Mobile.Popups;

[ScreenName ("edit_item")]
public partial class EditTagSavingPopup : BasePopup<PopupResult>
{
	public EditTagSavingPopup ()
	{
		InitializeComponent ();
	}

	private sealed partial class apa
	{
		/// <summary>
		/// Each call returns a new ContentView, so every list item gets its own tree, triggers and
		/// gesture recognizer, wrapped in 5 units of padding on every side.
		/// </summary>
		internal object LoadDataTemplate ()
		{
			var container = new ContentView ();
			// The item gets its own name scope, so names inside one item do not clash with other
			// items or the page.
			NameScope.SetNameScope (container, new NameScope ());
			container.Padding = new Thickness (5d);

			var card = new PancakeView ();
			card.HeightRequest = 40d;
			// The card has 10 units of padding left and right and none top and bottom; the grid
			// handles vertical centring.
			card.Padding = new Thickness (10d, 0d);
			card.SetBinding (VisualElement.IsVisibleProperty, new Binding ("IsVisible"));
			card.BackgroundColor = Color.White;
			// The (Color) cast unboxes the lookup result, so a key found nowhere (null) throws
			// here rather than falling back to a default colour.
			card.BorderColor = (Color) GetResource ("UnselectedGrayColor");
			card.SetValue (PancakeView.BorderThicknessProperty, 1f);
			card.SetValue (PancakeView.CornerRadiusProperty, new CornerRadius (5d));
			card.SetValue (PancakeView.HasShadowProperty, false);

			var tap = new TapGestureRecognizer ();
			// The command comes from Root's BindingContext, because the card's own context is the
			// list item; the "." parameter passes that item itself.
			tap.SetBinding (TapGestureRecognizer.CommandProperty, new Binding ("BindingContext.SelectCommand", source: FindByName ("Root")));
			tap.SetBinding (TapGestureRecognizer.CommandParameterProperty, new Binding ("."));
			card.GestureRecognizers.Add (tap);

			// Default items get a light blue fill and no border.
			var cardDefaultTrigger = CreateTrigger (typeof (PancakeView), "IsDefault", "True");
			cardDefaultTrigger.Setters.Add (new Setter { Property = VisualElement.BackgroundColorProperty, Value = GetResource ("KarmaLightBlueColor") });
			cardDefaultTrigger.Setters.Add (new Setter { Property = PancakeView.BorderThicknessProperty, Value = 0f });
			card.Triggers.Add (cardDefaultTrigger);

			// Selected items get a white fill and a 1.5-unit main blue border in place of the
			// 1-unit grey one.
			var cardSelectedTrigger = CreateTrigger (typeof (PancakeView), "IsSelected", "True");
			cardSelectedTrigger.Setters.Add (new Setter { Property = PancakeView.BorderColorProperty, Value = GetResource ("KarmaMainBlueColor") });
			cardSelectedTrigger.Setters.Add (new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.White });
			cardSelectedTrigger.Setters.Add (new Setter { Property = PancakeView.BorderThicknessProperty, Value = 1.5f });
			card.Triggers.Add (cardSelectedTrigger);

			var grid = new Grid ();
			grid.HorizontalOptions = LayoutOptions.Center;
			grid.VerticalOptions = LayoutOptions.Center;

			// The line and the label share the grid's single cell, so the label is drawn over this
			// 36 by 1 line.
			var line = new BoxView ();
			line.WidthRequest = 36d;
			line.HeightRequest = 1d;
			line.HorizontalOptions = LayoutOptions.Center;
			line.VerticalOptions = LayoutOptions.Center;
			grid.Children.Add (line);

			var label = new Label ();
			label.HorizontalOptions = LayoutOptions.Center;
			label.VerticalOptions = LayoutOptions.Center;
			label.FontSize = 14d;
			// Long text is cut to one line with an ellipsis at the end.
			label.LineBreakMode = LineBreakMode.TailTruncation;
			label.MaxLines = 1;
			label.SetBinding (Label.TextProperty, new Binding ("Text"));
			label.TextColor = (Color) GetResource ("KarmaMainBlueColor");

			var labelSelectedTrigger = CreateTrigger (typeof (Label), "IsSelected", "True");
			labelSelectedTrigger.Setters.Add (new Setter { Property = Label.FontFamilyProperty, Value = GetResource ("KarmaRegularFontName") });
			labelSelectedTrigger.Setters.Add (new Setter { Property = Label.TextColorProperty, Value = GetResource ("KarmaMainBlueColor") });
			label.Triggers.Add (labelSelectedTrigger);

			// Unselected items show the primary text colour, while default items switch to the
			// semibold font.
			var labelUnselectedTrigger = CreateTrigger (typeof (Label), "IsSelected", "False");
			labelUnselectedTrigger.Setters.Add (new Setter { Property = Label.FontFamilyProperty, Value = GetResource ("KarmaRegularFontName") });
			labelUnselectedTrigger.Setters.Add (new Setter { Property = Label.TextColorProperty, Value = GetResource ("KarmaPrimaryTextColor") });
			label.Triggers.Add (labelUnselectedTrigger);

			var labelDefaultTrigger = CreateTrigger (typeof (Label), "IsDefault", "True");
			labelDefaultTrigger.Setters.Add (new Setter { Property = Label.FontFamilyProperty, Value = GetResource ("KarmaSemiBoldFontName") });
			labelDefaultTrigger.Setters.Add (new Setter { Property = Label.TextColorProperty, Value = GetResource ("KarmaMainBlueColor") });
			label.Triggers.Add (labelDefaultTrigger);

			grid.Children.Add (label);

			card.Content = grid;
			container.Content = card;
			return container;
		}

		/// <summary>
		/// The path is bound against the element's BindingContext, which is the list item, and the
		/// trigger applies when the bound value matches the given value.
		/// </summary>
		private static DataTrigger CreateTrigger (System.Type targetType, string path, string value)
		{
			return new DataTrigger (targetType) {
				Binding = new Binding (path),
				Value = value
			};
		}

		private object FindByName (string name)
		{
			// The search visits parentValues in order and returns the first non-null match from
			// any entry that carries a name scope.
			foreach (var parent in parentValues) {
				if (parent is BindableObject bindable && NameScope.GetNameScope (bindable) is INameScope scope) {
					var value = scope.FindByName (name);
					if (value != null)
						return value;
				}
			}
			// Null means no entry in parentValues had a scope containing the name, and the command
			// binding then has no source element.
			return null;
		}

		private object GetResource (string key)
		{
			foreach (var parent in parentValues) {
				// Nearer parents are searched first, so their keys override the application's
				// keys; resource dictionaries not yet created are skipped, not forced into
				// existence.
				if (parent is IResourcesProvider provider && provider.IsResourcesCreated && provider.Resources.TryGetValue (key, out var value))
					return value;
			}
			if (Application.Current is IResourcesProvider application && application.IsResourcesCreated && application.Resources.TryGetValue (key, out var applicationValue))
				return applicationValue;
			// Null means the key is in neither the parents nor the application.
			return null;
		}
	}
}
