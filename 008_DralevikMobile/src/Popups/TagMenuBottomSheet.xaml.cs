/*
 * Shows a bottom-sheet menu whose result is a MenuItem, starting as None. After the XAML layout is
 * built, screens no taller than the sheet get smaller padding and row heights.
 */
using System.CodeDom.Compiler;

using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Popups.Base;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using MenuItem = Dralevik.Mobile.Enums.MenuItem;

namespace Dralevik.Mobile.Popups
{
    [ScreenName("tag_menu")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TagMenuBottomSheet : BasePopup<MenuItem>
    {
        private const int TAG_MENU_HEIGHT = 620;

        public TagMenuBottomSheet() : base(MenuItem.None, new BottomPopupStrategy(TAG_MENU_HEIGHT, 540), 10)
        {
            InitializeComponent();
            // This must follow InitializeComponent, which creates MainContent and the rows that
            // ReduceHeight changes. For example, a 600-high screen is under 620, so it gets the
            // compact layout.
            if (DeviceSize.Height <= TAG_MENU_HEIGHT)
            {
                ReduceHeight();
            }
        }

        private void ReduceHeight()
        {
            MainContent.Padding = new Thickness(20, 15, 20, 0);
            SpacingRow.Height = new GridLength(8);
            // The fixed 427 replaces the layout's buttons row height.
            ButtonsRow.Height = new GridLength(427);
        }
    }
}
