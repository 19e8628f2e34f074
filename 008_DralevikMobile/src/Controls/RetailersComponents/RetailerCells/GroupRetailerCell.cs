/*
 * Builds a group header cell whose one label shows the GroupName of the item bound to the cell.
 * The label sits on a white, padded strip, and its text colour comes from a dynamic resource.
 */
using Dralevik.Mobile.ViewModels.Base;
using Xamarin.Forms;

namespace Dralevik.Mobile.Controls.RetailersComponents.RetailerCells
{
    /// <summary>
    /// Header of a group in the retailer search list, showing the group's name.
    /// </summary>
    public class GroupRetailerCell : ViewCell
    {
        public GroupRetailerCell()
        {
            var nameLabel = new Label
            {
                FontSize = 12,
                VerticalOptions = LayoutOptions.Center
            };
            // The path is resolved against the cell's BindingContext, so a header shows text only
            // when the bound group item has a GroupName property.
            nameLabel.SetBinding(Label.TextProperty, nameof(IGroupedCategoryItem.GroupName));
            // A dynamic resource instead of a fixed colour lets the label follow a resource change
            // at run time.
            nameLabel.SetDynamicResource(Label.TextColorProperty, "DynamicSecondaryTextColor");

            var layout = new StackLayout
            {
                Padding = new Thickness(20, 5),
                BackgroundColor = Color.White,
                Children = { nameLabel }
            };

            View = layout;
        }
    }
}
