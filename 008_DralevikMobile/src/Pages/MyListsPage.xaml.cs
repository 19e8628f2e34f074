/*
 * Scrolls the page's collection view back to its first item whenever Items reports an add,
 * subscribing to CollectionChanged while the page is shown and unsubscribing when it is hidden.
 */
using System.Collections.Specialized;
using System.Threading.Tasks;
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.ViewModels;
using Xamarin.Forms;

namespace Dralevik.Mobile.Pages
{
    [ScreenName("my_lists")]
    public partial class MyListsPage : BaseContentPage
    {
        /// <summary>
        /// Null when BindingContext is not a MyListsViewModel, so OnAppearing and OnDisappearing
        /// would then throw on Items.
        /// </summary>
        MyListsViewModel ViewModel => BindingContext as MyListsViewModel;

        public MyListsPage() : base(RuntimeContext.Application, SaveAreaType.JustTop)
        {
            InitializeComponent();
        }

        async void OnNewItemAdded(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                // fixes Xamarin bug on ScrollTo.
                // This somehow relieves a timing issue here
                await Task.Delay(500);
                CollectionView.ScrollTo(0);
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Pairs with the subscription in OnAppearing, so repeated appearances don't stack
            // handlers that scroll several times per add.
            ViewModel.Items.CollectionChanged -= OnNewItemAdded;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ViewModel.Items.CollectionChanged += OnNewItemAdded;
        }
    }
}
