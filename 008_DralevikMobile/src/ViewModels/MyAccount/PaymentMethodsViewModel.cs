/*
 * Drives the payment methods page: the constructor starts a background load of payment info
 * without waiting for it, and that load then caches the info, sets HasCards, marks one card as
 * default and publishes the card list before clearing IsLoading. The add, edit and remove commands
 * each open a page or popup, and they rerun the same load only when it returns a card or the
 * delete succeeds. SharedPreferences.DefaultCardId decides which card is marked default and what
 * the edit page is told.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Managers;
using Dralevik.Mobile.Models.RequestModels;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.ViewModels.TormeTor;
using Dralevik.Mobile.ViewModels.Popups;

namespace Dralevik.Mobile.ViewModels.MyAccount
{
    public class PaymentMethodsViewModel : BasePageViewModel
    {
        #region Private Fields

        private bool _hasCards;
        private bool _isLoading;
        private List<CardModel> _cards;
        private ICommand _addCardCommand;
        private ICommand _removeCardCommand;
        private ICommand _editCardCommand;
        /// <summary>
        /// Sentinel for "no default stored": any stored ID above -1, including 0, is treated as a
        /// real default.
        /// </summary>
        private long NoneExistingId = -1L;

        /// <summary>
        /// Resolved from the container on each access, not kept in a field.
        /// </summary>
        private PaymentManager PaymentManager => DependencyService
            .Container.Resolve<PaymentManager>();

        #endregion

        #region Public Properties

        public bool HasCards
        {
            get => _hasCards;
            set => SetField(ref _hasCards, value);
        }

        public List<CardModel> Cards
        {
            get => _cards;
            set => SetField(ref _cards, value);
        }

        public bool IsLoading
        {
            get => _isLoading;
            set => SetField(ref _isLoading, value);
        }

        #endregion

        #region Commands

        public ICommand AddCardCommand => _addCardCommand
            ?? (_addCardCommand = new AsyncCommand(OnAddCardCommand));

        public ICommand RemoveCardCommand => _removeCardCommand
             ?? (_removeCardCommand = new AsyncCommand<CardModel>(OnRemoveCardCommand));

        public ICommand EditCardCommand => _editCardCommand
            ?? (_editCardCommand = new AsyncCommand<CardModel>(OnEditCardCommand));

        #endregion

        public PaymentMethodsViewModel()
        {
            CanGoBack = true;
            PageName = "payment_methods";
            Title = AppResources.PaymentMethodsLowerCase;
            // Set before the load starts so the page shows its loading state until the load clears
            // it.
            IsLoading = true;
            Task.Run(InitAsync);
        }

        #region Private Methods

        private async Task InitAsync()
        {
            await InitializeTormeTorDataAsync();
        }

        private async Task InitializeTormeTorDataAsync()
        {
            var paymentInfo = await PaymentManager.GetPaymentInfoAsync();
            // The load runs on a thread-pool thread via Task.Run, so the bound properties are
            // updated on the main thread.
            DeviceExtensions.InvokeOnMainThreadIfRequired(() =>
            {
                // When no info comes back, HasCards and Cards keep their earlier values and only
                // IsLoading is cleared.
                if (paymentInfo != null)
                {
                    PaymentManager.SaveLocalCache(paymentInfo);
                    HasCards = paymentInfo.IsNotCardEmpty();
                    // With no cards, Cards is not reset and keeps any list from an earlier load.
                    if (HasCards)
                    {
                        if (SharedPreferences.DefaultCardId > NoneExistingId)
                        {
                            // With stored ID 7 and cards 3 and 7, card 7 is marked; with stored ID
                            // 9, card 3, the first, is marked instead. No IsDefault flag is ever
                            // cleared here.
                            var defaultCard = paymentInfo.Entity.Cards.FirstOrDefault(
                                c => c.Id == SharedPreferences.DefaultCardId)
                                ?? paymentInfo.Entity.Cards.FirstOrDefault();
                            if (defaultCard != null) defaultCard.IsDefault = true;
                        }

                        // Copies the cards into a new list, so Cards receives a different object
                        // on every load.
                        Cards = new List<CardModel>(paymentInfo.Entity.Cards);
                    }
                }

                IsLoading = false;
            });
        }

        #endregion

        #region Commands Methods

        private async Task OnAddCardCommand()
        {
            TrackClickEvent("add_creditcard");
            var vm = new AddPaymentDetailsViewModel(HasCards, paddingKeyboard: false);
            var result = await NavigationService.NavigateToAsyncWithResult(vm);
            // Only a CardModel result triggers a reload; any other result leaves the list
            // unchanged.
            switch (result)
            {
                case CardModel cardModel:
                    await InitializeTormeTorDataAsync();
                    break;
            }
        }

        private async Task OnEditCardCommand(CardModel cardModel)
        {
            TrackClickEvent("edit_creditcard");
            // Compares against the stored ID, not IsDefault, so a card marked only by the
            // first-card fallback counts as not default here.
            var isDefaultCard = SharedPreferences.DefaultCardId == cardModel.Id;
            // The count tells the edit page whether other cards exist.
            var vm = new EditPaymentDetailsViewModel(cardModel, Cards.Count > 1, isDefaultCard);
            var result = await NavigationService
                .NavigateToAsyncWithResult(vm);
            switch (result)
            {
                case CardModel editedCardModel:
                   await InitializeTormeTorDataAsync();
                    break;
            }
        }

        private async Task OnRemoveCardCommand(CardModel card)
        {
            TrackClickEvent("remove_creditcard");
            var result = await DialogService.ShowPopup<PopupResult, DoubleButtonsPopupViewModel>(
                new DoubleButtonsPopupViewModel
                {
                    Message = AppResources.RemoveCreditCardText,
                    OkButtonText = AppResources.Delete,
                    CancelButtonText = AppResources.Cancel,
                    PageName = "remove_credit_card"
                });
            if (result == PopupResult.Ok)
            {
                // The wait view is closed after any reload, and also when the delete fails; the
                // second tuple value is ignored.
                DialogService.ShowPleaseWaitView(false);
                var (success, _) = await PaymentManager.DeleteCardAsync(card.Id);
                if (success)
                    await InitializeTormeTorDataAsync();
                DialogService.ClosePleaseWaitView();
            }
        }

        #endregion
    }
}
