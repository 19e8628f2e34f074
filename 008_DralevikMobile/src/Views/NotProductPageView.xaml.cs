using System;
using Xamarin.Forms;

namespace Dralevik.Mobile.Views
{
    /// <summary>
    /// Tells the user the open page is no product page, so nothing can be saved from it. The button
    /// raises Click for the native sheet and runs the popup view model's CloseCommand with Ok.
    /// </summary>
    public partial class NotProductPageView : ContentView
    {
        public event EventHandler Click;

        public NotProductPageView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The native sheet has no application styles, so it hands its own dictionary in.
        /// </summary>
        public NotProductPageView(ResourceDictionary resources)
        {
            Resources = resources;
            InitializeComponent();
        }

        private void OnButtonClicked(object sender, EventArgs e)
        {
            Click?.Invoke(this, EventArgs.Empty);
        }
    }
}
