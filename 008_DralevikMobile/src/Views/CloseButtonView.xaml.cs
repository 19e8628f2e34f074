/*
 * Turns a call to OnClose into the Tapped event, with this view as sender and empty event args.
 */
using System;
using Dralevik.Mobile.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Views
{
    public partial class CloseButtonView : PancakeView
    {
        public event EventHandler Tapped;

        public CloseButtonView()
        {
            InitializeComponent();
        }

        private void OnClose(object sender, EventArgs e)
        {
            // With no subscribers, the tap does nothing.
            Tapped?.Invoke(this, EventArgs.Empty);
        }
    }
}
