/*
 * Supplies a DataTemplate that builds each bottom-sheet list row as a ViewCell wrapping a
 * NativeSelectableItem.
 */
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Pages.Native
{
    public partial class SelectListsNativeBottomSheet : NativeBottomSheet
    {
        static DataTemplate CreateListItemTemplate()
        {
            // Each row gets 8 units of vertical margin and 35 units of horizontal padding.
            return new DataTemplate(() => new ViewCell
            {
                View = new NativeSelectableItem
                {
                    Margin = new Thickness(0d, 8d),
                    Padding = new Thickness(35d, 0d)
                }
            });
        }
    }
}
