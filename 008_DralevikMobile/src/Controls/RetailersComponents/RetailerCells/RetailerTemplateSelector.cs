/*
 * Chooses between two cell templates for retailer items and defines the row cell both create. The
 * two templates are built once per selector and share the select action and the selectable flag.
 * They differ only in whether the cell gets an extra label for the cashback rate. OnSelectTemplate
 * routes each item by its Stake, and the cell fills that label from the bound retailer's Stake
 * whenever its binding context changes.
 */
using System;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.ViewModels.Items;
using Xamarin.Forms;

namespace Dralevik.Mobile.Controls.RetailersComponents.RetailerCells
{
    /// <summary>
    /// Picks the cell of a retailer in the search list: retailers with cashback also show their
    /// "up to" rate. A tap on either cell hands the retailer to the select action.
    /// </summary>
    public class RetailerTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Held in fields so every call to OnSelectTemplate returns one of the same two instances,
        /// which lets a list that recycles cells reuse them per template.
        /// </summary>
        private readonly DataTemplate _retailerTemplate;
        private readonly DataTemplate _cashbackRetailerTemplate;

        public RetailerTemplateSelector(Action<SimpleRetailerViewModel> selectAction, bool isSelectable)
        {
            _retailerTemplate = new DataTemplate(() => new RetailerCell(selectAction, isSelectable, false));
            _cashbackRetailerTemplate = new DataTemplate(() => new RetailerCell(selectAction, isSelectable, true));
        }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // Anything that is not a SimpleRetailerViewModel, and any retailer whose Stake the
            // IsCashbackAvailable extension rejects, gets the plain template.
            return item is SimpleRetailerViewModel retailer && retailer.Stake.IsCashbackAvailable()
                ? _cashbackRetailerTemplate
                : _retailerTemplate;
        }

        /// <summary>
        /// Row with the retailer's logo and name; a selectable row also shows a check mark while
        /// the retailer is selected.
        /// </summary>
        private class RetailerCell : ViewCell
        {
            /// <summary>
            /// Stays null in cells built without cashback; OnBindingContextChanged checks for null
            /// before writing to it.
            /// </summary>
            private readonly Label _cashbackLabel;

            public RetailerCell(Action<SimpleRetailerViewModel> selectAction, bool isSelectable, bool hasCashback)
            {
                var logo = new CacheImage
                {
                    WidthRequest = 30,
                    HeightRequest = 30,
                    Aspect = Aspect.AspectFit,
                    VerticalOptions = LayoutOptions.Center,
                    PlaceholderImageName = "default_store_icon",
                    FailedLoadedImageName = "default_store_icon"
                };
                logo.SetBinding(CacheImage.ImageUrlProperty, nameof(SimpleRetailerViewModel.LogoImageUri));

                var nameLabel = new Label
                {
                    FontSize = 14,
                    MaxLines = 1,
                    LineBreakMode = LineBreakMode.TailTruncation,
                    VerticalOptions = LayoutOptions.Center
                };
                nameLabel.SetBinding(Label.TextProperty, nameof(SimpleRetailerViewModel.Name));
                nameLabel.SetDynamicResource(Label.TextColorProperty, "DynamicPrimaryTextColor");

                var textLayout = new StackLayout
                {
                    Spacing = 2,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Center,
                    Children = { nameLabel }
                };

                // The label's text is not bound. It is produced by calling ToSaleString on the
                // stake, so it is set in OnBindingContextChanged instead.
                if (hasCashback)
                {
                    _cashbackLabel = new Label
                    {
                        FontSize = 11,
                        MaxLines = 1
                    };
                    _cashbackLabel.SetDynamicResource(Label.TextColorProperty, "DynamicMainBlueColor");
                    textLayout.Children.Add(_cashbackLabel);
                }

                var rowLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Padding = new Thickness(20, 5, 10, 5),
                    Spacing = 12,
                    Children = { logo, textLayout }
                };

                if (isSelectable)
                {
                    var checkmark = new Image
                    {
                        WidthRequest = 16,
                        HeightRequest = 16,
                        VerticalOptions = LayoutOptions.Center,
                        Source = "checkmark"
                    };
                    // Visibility follows the bound item's IsSelected, so the check mark appears
                    // and disappears without rebuilding the cell.
                    checkmark.SetBinding(VisualElement.IsVisibleProperty, nameof(SelectableItemViewModel.IsSelected));
                    rowLayout.Children.Add(checkmark);
                }

                var tapGestureRecognizer = new TapGestureRecognizer();
                tapGestureRecognizer.Tapped += (sender, args) =>
                {
                    // The retailer is read from BindingContext at tap time, so a reused cell
                    // passes the retailer it currently shows, and a context of another type is
                    // ignored.
                    if (BindingContext is SimpleRetailerViewModel retailer)
                    {
                        selectAction?.Invoke(retailer);
                    }
                };
                rowLayout.GestureRecognizers.Add(tapGestureRecognizer);

                View = rowLayout;
            }

            protected override void OnBindingContextChanged()
            {
                base.OnBindingContextChanged();

                // Runs on every new binding context, including when a cell is reused for another
                // item. Only a cell that has the cashback label and a retailer whose Stake has a
                // value writes the rate text.
                if (_cashbackLabel != null && BindingContext is SimpleRetailerViewModel retailer && retailer.Stake.HasValue)
                {
                    _cashbackLabel.Text = retailer.Stake.Value.ToSaleString();
                }
            }
        }
    }
}
