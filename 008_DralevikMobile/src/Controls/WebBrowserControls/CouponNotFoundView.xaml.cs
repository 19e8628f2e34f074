/*
 * A grid view that takes itself off screen when its close command runs, by removing itself from
 * its parent layout.
 */
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Controls.WebBrowserControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CouponNotFoundView : Grid
    {

        private ICommand _closeCommand;

        /// <summary>
        /// Created on first read and then reused, so every binding gets the same command.
        /// </summary>
        public ICommand CloseCommand =>
            _closeCommand ?? (_closeCommand = new Command(OnClosePopupCommand));

        public CouponNotFoundView()
        {
            InitializeComponent();
        }

        private void OnClosePopupCommand()
        {
            // Does nothing unless the parent is a Layout<View>.
            if (Parent is Layout<View> layout)
                layout.Children.Remove(this);
        }
    }
}
