/*
 * Shows the cached payment cards as selectable rows, keeps one row selected, and returns the
 * selected CardModel to the page that pushed it. InitializeData rebuilds the list from
 * SharedPreferences.Cards after construction and after a card is added, edited or removed.
 * _selectedCard carries the choice across rebuilds, because BuildCard marks the row whose id
 * matches it. Commands are created on first access and then reused. As in the address picker, the
 * result goes through a TaskCompletionSource that is completed on back navigation or by Release.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Native;
using Dralevik.Mobile.Models.RequestModels;
using Dralevik.Mobile.Pages.Native.TormeTor;
using Dralevik.Mobile.ViewModels.Items;
using Xamarin.Forms;


namespace Dralevik.Mobile.Models.Native
{
    public class SelectActivePaymentCardViewModel : BasePaymentViewModel, INavigationResultHandler
    {
        private List<SelectableCardViewModel> _cardModels;
        private ICommand _selectActiveCardCommand;
        private ICommand _addNewCardCommand;
        private ICommand _editCreditCommand;
        private ICommand _removeCardCommand;
        
        private TaskCompletionSource<object> _completionSource;
        /// <summary>
        /// Card whose id marks a row as selected during a rebuild; BuildCard reads its Id for every
        /// cached card.
        /// </summary>
        private CardModel _selectedCard;

        public ICommand RemoveCardCommand => _removeCardCommand ?? (_removeCardCommand = new Command<SelectableCardViewModel>(OnRemoveCardCommand));
        public ICommand SelectActiveCardCommand => _selectActiveCardCommand ?? (_selectActiveCardCommand = new Command<SelectableCardViewModel>(OnSelectActiveCardCommand));
        public ICommand AddNewCardCommand => _addNewCardCommand ?? (_addNewCardCommand = new AsyncCommand(OnAddNewCardCommand));
        public ICommand EditCreditCommand => _editCreditCommand ?? (_editCreditCommand = new AsyncCommand<SelectableCardViewModel>(OnEditCreditCommand));
        public List<SelectableCardViewModel> CardModels { get => _cardModels; set => SetField(ref _cardModels, value); }

        public SelectActivePaymentCardViewModel(IExtensionNavigationService navigationService, CardModel card) : base(navigationService)
        {
            PageName = "select_active_address";
            _selectedCard = card;
            InitializeData();
        }

        private void InitializeData()
        {
            // Yields an empty list, not null, when the cache is null or empty.
            CardModels = SharedPreferences.Cards?.Any() == true ? SharedPreferences.Cards.Select(BuildCard).ToList() : new List<SelectableCardViewModel>();
            // && binds tighter than ||, so the first row is selected if it is the only row, or if
            // rows exist and none matched _selectedCard. For example, three cards with no id match
            // leave row 0 selected, while three cards with one match are left alone.
            if (CardModels.Count == 1 ||
                CardModels.Any() &&
                !CardModels.Any(x => x.IsSelected))
            {
                CardModels.First().IsSelected = true;
            }
        }

        public void SetCompletionSource(TaskCompletionSource<object> completionSource)
        {
            // Must run before back navigation or a selection, since both use the stored source
            // without a null check.
            _completionSource = completionSource;
        }

        public void Release()
        {
            _completionSource?.TrySetResult(null);
        }

        public override void OnBackButtonPressed()
        {
            var selectedContact = CardModels?.FirstOrDefault(c => c?.IsSelected == true);
            if (selectedContact != null)
            {
                // Completes with the selected row's card, or with null when no row is selected.
                _completionSource.TrySetResult(selectedContact.Card);
            }
            else
            {
                _completionSource.TrySetResult(null);
            }
            base.OnBackButtonPressed();
        }

        private void OnSelectActiveCardCommand(SelectableCardViewModel model)
        {
            TrackClickEvent("select_creditcard");
            // Stored so that later rebuilds keep this choice.
            _selectedCard = model.Card;
            CardModels.ForEach(item =>
            {
                // Ids are compared, so only rows carrying the tapped card's id stay selected.
                item.IsSelected = item.Card.Id == model.Card.Id;
                OnPropertyChanged(nameof(item.IsSelected));
            });
        }

        private async Task OnAddNewCardCommand()
        {
            TrackClickEvent("add_creditcard");
            var payload = new AddPaymentDetailsViewModel(NavigationService, null, overrideAsDefault: true);
            // The default checkbox is shown only if cards already exist.
            payload.BaseCreditCardContext.HasMarkAsDefaultCheckBox = CardModels.Count > 0;
            var createView = new AddPaymentDetailsView(NavigationService)
            {
                BindingContext = payload
            };

            var result = await NavigationService.PushViewWithResultAsync(createView);
            if (result is bool)
            {
                InitializeData();
            }
        }

        /// <summary>
        /// async void because the Command delegate returns nothing, so the caller does not wait for
        /// the delete to finish.
        /// </summary>
        private async void OnRemoveCardCommand(SelectableCardViewModel card)
        {
            TrackClickEvent("remove_creditcard");
            var result = await DialogPresenter.ShowPopupResultAlertAsync(Resources.AppResources.RemoveCreditCardText);
            if (result == PopupResult.Ok)
            {
                // The message is not used; only a successful delete refreshes the cache and
                // rebuilds the rows.
                var (IsSucceeded, Message) = await PaymentManager.DeleteCardAsync(card.Card.Id);
                if (IsSucceeded)
                {
                    await UpdatePaymentInfoCacheAsync();
                    InitializeData();
                }
            }

            // Runs on every path. If rows remain and none is selected, for example after the
            // selected card was deleted, row 0 becomes selected.
            var selectedPaymentMethod = CardModels?.FirstOrDefault(c => c?.IsSelected == true);
            if (CardModels?.Any() == true && selectedPaymentMethod == null)
            {
                CardModels[0].IsSelected = true;
            }
        }

        private async Task OnEditCreditCommand(SelectableCardViewModel model)
        {
            TrackClickEvent("edit_creditcard");
            var payload = new EditPaymentDetailsViewModel(NavigationService, model.Card);
            payload.BaseCreditCardContext.HasMarkAsDefaultCheckBox = CardModels.Count > 1;
            var deleteView = new EditPaymentDetailsView(NavigationService)
            {
                BindingContext = payload
            };

            var result = await NavigationService.PushViewWithResultAsync(deleteView);
            if (result is ValueTuple<bool, CardModel> resultModel && resultModel.Item1)
            {
                // The edited card is stored first, so the rebuild below selects it by id.
                UpdateSelectedCard(resultModel.Item2);
                InitializeData();
            }
        }

        private SelectableCardViewModel BuildCard(CardModel model)
        {
            // Writes IsDefault onto the card object passed in, by comparing it with the stored
            // default card id.
            model.IsDefault = SharedPreferences.DefaultCardId == model.Id;
            return new SelectableCardViewModel()
            {
                IsSelected = _selectedCard.Id == model.Id,
                Card = model,
                CombinedAddressString = model.Address?.CombinedAddressString
            };
        }

        public void UpdateSelectedCard(CardModel model)
        {
            _selectedCard = model;
        }
    }
}
