/*
 * Builds an index cell for one letter: a centred label bound to the letter's Text, and a data
 * trigger that bolds and enlarges it while the bound item's IsSelected is true. A tap passes the
 * bound letter to the action given to the constructor. The cell holds no selection state of its
 * own; the view model's IsSelected alone drives the highlighted look.
 */
using System;
using Dralevik.Mobile.ViewModels.Items;
using Dralevik.Mobile.ViewModels.Items.Retailers;
using Xamarin.Forms;

namespace Dralevik.Mobile.Controls.RetailersComponents.RetailerCells
{
    /// <summary>
    /// One letter of the index beside the retailer list; the selected letter is highlighted and
    /// a tap hands the letter to the select action.
    /// </summary>
    public class LetterCell : ViewCell
    {
        public LetterCell(Action<LetterViewModel> selectAction)
        {
            var letterLabel = new Label
            {
                FontSize = 12,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            letterLabel.SetBinding(Label.TextProperty, nameof(LetterViewModel.Text));
            letterLabel.SetDynamicResource(Label.TextColorProperty, "DynamicSecondaryTextColor");

            // The setters apply only while IsSelected equals true; when it turns false the label
            // goes back to the regular 12-point font set above.
            var selectedTrigger = new DataTrigger(typeof(Label))
            {
                Binding = new Binding(nameof(SelectableItemViewModel.IsSelected)),
                Value = true
            };
            selectedTrigger.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold });
            selectedTrigger.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 14d });
            letterLabel.Triggers.Add(selectedTrigger);

            var layout = new ContentView
            {
                Content = letterLabel
            };

            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += (sender, args) =>
            {
                // BindingContext is read when the tap happens, not at construction, so a reused
                // cell hands on the letter it shows now. A null or other-typed context is ignored.
                if (BindingContext is LetterViewModel letter)
                {
                    selectAction?.Invoke(letter);
                }
            };
            layout.GestureRecognizers.Add(tapGestureRecognizer);

            View = layout;
        }
    }
}
