/*
 * Page view model that lists delivery options for single selection and hands the selected option
 * back to its opener through a TaskCompletionSource when the user goes back; Release resolves it
 * with null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Models.Native;
using Dralevik.Mobile.ViewModels.Base;
using Xamarin.Forms;

namespace Dralevik.Mobile.ViewModels.TormeTor
{
    public class SelectDeliveryViewModel : BasePageViewModel, INavigationResultHandler
    {
        #region Fields

        ICommand _selectDeliveryCommand;
        TaskCompletionSource<object> _completionSource;

        #endregion

        #region Properties

        public List<DeliveryViewModel> Deliveries { get; set; }

        public ICommand SelectDeliveryCommand
            => _selectDeliveryCommand
               ??
               (_selectDeliveryCommand = new Command<DeliveryViewModel>(OnSelectDeliveryCommand));

        #endregion

        #region Constructor

        public SelectDeliveryViewModel(IEnumerable<DeliveryViewModel> availableDeliveries)
        {
            CanGoBack = true;
            // Copies the sequence into a new list, so the view model holds its own list of the
            // same item objects.
            Deliveries = availableDeliveries.ToList();
        }

        #endregion

        #region Inteface Implementation

        public void SetCompletionSource(TaskCompletionSource<object> completionSource)
        {
            _completionSource = completionSource;
        }

        public void Release()
        {
            _completionSource?.TrySetResult(null);
        }
        #endregion

        #region Overrides

        protected override Task OnGoBackCommandAsync()
        {
            // Resolves the opener with the selected item or null, then navigates back;
            // SetCompletionSource must have been called first.
            var selectedDelivery = Deliveries.FirstOrDefault(x => x.IsSelected);

            if (selectedDelivery != null)
            {
                _completionSource.TrySetResult(selectedDelivery);
            }
            else
            {
                _completionSource.TrySetResult(null);
            }

            return base.OnGoBackCommandAsync();
        }

        #endregion

        #region Command Handlers

        void OnSelectDeliveryCommand(DeliveryViewModel delivery)
        {
            // Taps that arrive after the result is set, by back navigation or Release, are
            // ignored.
            if (_completionSource.Task.IsCompleted)
            {
                return;
            }

            foreach (var d in Deliveries)
            {
                // Reference comparison leaves exactly the tapped item selected, or none if it is
                // not in the list; the notification is raised under the name "IsSelected" on this
                // view model.
                d.IsSelected = d == delivery;
                OnPropertyChanged(nameof(d.IsSelected));
            }
        }

        #endregion
    }
}
