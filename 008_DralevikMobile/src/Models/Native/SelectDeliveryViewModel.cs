/*
 * Lists delivery options, lets the user mark one, and on back navigation returns the marked
 * DeliveryViewModel, or null if none is marked. The result goes through a TaskCompletionSource
 * that SetCompletionSource must supply before any selection or back navigation.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Native;
using Xamarin.Forms;

namespace Dralevik.Mobile.Models.Native
{
    public class SelectDeliveryViewModel : BasePaymentViewModel, INavigationResultHandler
    {
        private ICommand _selectDeliveryCommand;
        private TaskCompletionSource<object> _completionSource;

        public List<DeliveryViewModel> Deliveries { get; set; }

        public ICommand SelectDeliveryCommand => _selectDeliveryCommand ?? (_selectDeliveryCommand = new Command<DeliveryViewModel>(OnSelectDeliveryCommand));

        public SelectDeliveryViewModel(IExtensionNavigationService navigationService, IEnumerable<DeliveryViewModel> availableDeliveries) : base(navigationService)
        {
            // Copies the sequence into a list; the items are the caller's own instances, so
            // IsSelected changes show up on them.
            Deliveries = availableDeliveries.ToList();
        }

        public void SetCompletionSource(TaskCompletionSource<object> completionSource)
        {
            _completionSource = completionSource;
        }

        public void Release()
        {
            _completionSource?.TrySetResult(null);
        }

        public override void OnBackButtonPressed()
        {
            var selectedDelivery = Deliveries.FirstOrDefault(x => x.IsSelected);
            if (selectedDelivery != null)
            {
                _completionSource.TrySetResult(selectedDelivery);
            }
            else
            {
                _completionSource.TrySetResult(null);
            }
            base.OnBackButtonPressed();
        }

        private void OnSelectDeliveryCommand(DeliveryViewModel delivery)
        {
            TrackClickEvent("select_delivery");
            // Selections are ignored once the result task has completed.
            if (!_completionSource.Task.IsCompleted)
            {
                foreach (var item in Deliveries)
                {
                    // Matched by reference, so only the tapped instance ends up selected.
                    item.IsSelected = ReferenceEquals(item, delivery);
                    OnPropertyChanged(nameof(item.IsSelected));
                }
            }
        }
    }
}
