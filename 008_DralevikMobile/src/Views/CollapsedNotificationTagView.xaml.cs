/*
 * Loads its markup, then sets ShowBordersJustForAndroid to true, which overrides any value the
 * markup assigns.
 */
using Dralevik.Mobile.Controls;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Views
{
    public partial class CollapsedNotificationTagView: PancakeView
    {
        public CollapsedNotificationTagView()
        {
            InitializeComponent();

            ShowBordersJustForAndroid = true;
        }
    }
}
