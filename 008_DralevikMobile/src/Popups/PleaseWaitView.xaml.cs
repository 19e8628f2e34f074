using System.ComponentModel;
using Dralevik.Mobile.Pages;
using Dralevik.Mobile.ViewModels.Popups;
using Xamarin.Forms;

namespace Dralevik.Mobile.Popups
{
    /// <summary>
    /// A dimmed overlay that covers the current page and takes all taps while work is going on.
    /// It removes itself when its view model's IsBusy turns false.
    /// </summary>
    public partial class PleaseWaitView : ContentView
    {
        private PleaseWaitViewModel _viewModel;

        public PleaseWaitView()
        {
            InitializeComponent();

            // Swallows taps so nothing under the overlay reacts.
            GestureRecognizers.Add(new TapGestureRecognizer());
        }

        public void Show(BaseContentPage page)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                // Closing may come before the main thread runs this; the overlay is then not shown.
                if (_viewModel == null || _viewModel.IsBusy)
                {
                    page.AddView(this, true, true);
                }
            });
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (_viewModel != null)
            {
                _viewModel.PropertyChanged -= OnViewModelPropertyChanged;
            }

            _viewModel = BindingContext as PleaseWaitViewModel;

            if (_viewModel != null)
            {
                _viewModel.PropertyChanged += OnViewModelPropertyChanged;
            }
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(PleaseWaitViewModel.IsBusy) && !_viewModel.IsBusy)
            {
                _viewModel.PropertyChanged -= OnViewModelPropertyChanged;
                Device.BeginInvokeOnMainThread(Close);
            }
        }

        private void Close()
        {
            if (Parent is Layout<View> layout)
            {
                layout.Children.Remove(this);
            }
        }
    }
}
