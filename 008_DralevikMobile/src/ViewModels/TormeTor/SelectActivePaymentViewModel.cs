/*
 * Page view model for choosing the active payment card from cached cards, which returns the chosen
 * CardModel to the page that opened it. The opener passes a TaskCompletionSource through
 * SetCompletionSource; going back completes it with the selected card or null, and Release
 * completes it with null. Adding, editing and removing cards go through other view models or a
 * confirmation popup, and on success reload payment info from PaymentManager and rebuild the list
 * through BuildCard. _selectedCard carries the choice across rebuilds, since each rebuild marks
 * selection by card ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Managers;
using Dralevik.Mobile.Models.RequestModels;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.ViewModels.Items;
using Dralevik.Mobile.ViewModels.Popups;
using Xamarin.Forms;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.ViewModels.TormeTor
{
    public class SelectActivePaymentViewModel : BasePageViewModel, INavigationResultHandler
    {
        #region Fields
        List<SelectableCardViewModel> _cardModels;

        ICommand _selectActiveCardCommand;
        ICommand _addNewCardCommand;
        ICommand _editCreditCommand;
        ICommand _removeCardCommand;

        /// <summary>
        /// Completion source from the opener; only the first TrySetResult takes effect, so later
        /// calls from Release or back navigation return false.
        /// </summary>
        TaskCompletionSource<object> _completionSource;

        /// <summary>
        /// Card whose ID BuildCard marks as selected; updated on tap and after an edit.
        /// </summary>
        CardModel _selectedCard;
        #endregion

        #region Services

        PaymentManager PaymentManager => DependencyService.Container.Resolve<PaymentManager>();

        #endregion

        #region Properties

        public ICommand RemoveCardCommand
            => _removeCardCommand
               ??
               (_removeCardCommand = new Command<SelectableCardViewModel>(OnRemoveCardCommand));

        public ICommand SelectActiveCardCommand
            => _selectActiveCardCommand
               ??
               (_selectActiveCardCommand = new Command<SelectableCardViewModel>(OnSelectActiveCardCommand));

        public ICommand AddNewCardCommand
            => _addNewCardCommand
               ??
               (_addNewCardCommand = new AsyncCommand(OnAddNewCardCommand));

        public ICommand EditCreditCommand
            => _editCreditCommand
               ??
               (_editCreditCommand = new AsyncCommand<SelectableCardViewModel>(OnEditCreditCommand));

        public List<SelectableCardViewModel> CardModels
        {
            get => _cardModels;
            set => SetField(ref _cardModels, value);
        }

        #endregion

        #region Constructor

        public SelectActivePaymentViewModel(CardModel card)
        {
            CanGoBack = true;
            _selectedCard = card;
            // Reads _selectedCard through BuildCard, so the field must be set before this call.
            InitializeData();
        }

        #endregion

        #region Methods

        private void InitializeData()
        {
            var cards = SharedPreferences.Cards;

            if (cards != null && cards.Any())
            {
                CardModels = new List<SelectableCardViewModel>(
                    cards.Select(BuildCard)
                );
            }
            else
            {
                CardModels = new List<SelectableCardViewModel>();
            }

            // Selection fallback: a single card is always selected, and if no card matches
            // _selectedCard the first one is; e.g. cards A and B with a selected ID matching
            // neither gives A.
            if (CardModels.Count == 1 || CardModels.Any() && !CardModels.Any(x => x.IsSelected))
            {
                CardModels.First().IsSelected = true;
            }
        }

        public void SetCompletionSource(TaskCompletionSource<object> completionSource)
        {
            _completionSource = completionSource;
        }

        #endregion
        public void Release()
        {
            _completionSource?.TrySetResult(null);
        }

        #region Overrides

        protected override Task OnGoBackCommandAsync()
        {
            // The selected item's CardModel, or null when nothing is selected, resolves the
            // opener's await; SetCompletionSource must have been called before going back.
            var selectedCard = CardModels?.FirstOrDefault(c => c?.IsSelected ?? false);

            if (selectedCard != null)
            {
                _completionSource.TrySetResult(selectedCard.Card);
            }
            else
            {
                _completionSource.TrySetResult(null);
            }

            return base.OnGoBackCommandAsync();
        }

        #endregion

        #region Command Handlers

        void OnSelectActiveCardCommand(SelectableCardViewModel model)
        {
            foreach (var card in CardModels)
            {
                // Reference comparison marks only the tapped item; storing its card keeps the
                // choice when the list is rebuilt.
                card.IsSelected = card == model;
                if (card.IsSelected)
                {
                    UpdateSelectedCard(card.Card);
                }
                // The name evaluates to "IsSelected" and is raised on this page view model, not on
                // the card item.
                OnPropertyChanged(nameof(card.IsSelected));
            }
        }

        async Task OnAddNewCardCommand()
        {
            TrackClickEvent("add_creditcard");

            // The first argument tells the add page whether any card already exists.
            var navigatedModel = new AddPaymentDetailsViewModel(
                CardModels.Any(),
                CardRequestType.AddCard);

            var result = await NavigationService.NavigateToAsyncWithResult(navigatedModel);

            // Only a CardModel result triggers a reload; any other result leaves the list as it
            // is.
            switch (result)
            {
                case CardModel _:
                    await UpdatePaymentInfoCacheAsync();
                    break;
            }
        }

        async void OnRemoveCardCommand(SelectableCardViewModel card)
        {
            TrackClickEvent("remove_credit_card");

            var popupModel = new DoubleButtonsPopupViewModel
            {
                OkButtonText = AppResources.Yes,
                CancelButtonText = AppResources.No,
                Message = AppResources.RemoveCreditCardText
            };

            var popupResult = await DialogService.ShowPopup<PopupResult, DoubleButtonsPopupViewModel>(popupModel);

            switch (popupResult)
            {
                // Deletion and reload run only for Ok; the second value returned by the delete
                // call is discarded.
                case PopupResult.Ok:
                    (var isSuccess, string _) = await PaymentManager.DeleteCardAsync(card.Card.Id);

                    if (isSuccess)
                    {
                        await UpdatePaymentInfoCacheAsync();
                    }

                    break;
            }
        }

        async Task OnEditCreditCommand(SelectableCardViewModel cardModel)
        {
            TrackClickEvent("edit_creditcard");

            var isDefault = SharedPreferences.DefaultCardId == cardModel.Card.Id;

            // Passes whether other cards remain and whether this card is the stored default.
            var navigatedModel = new EditPaymentDetailsViewModel(cardModel.Card, CardModels.Count > 1, isDefault);

            var result = await NavigationService.NavigateToAsyncWithResult(navigatedModel);

            switch (result)
            {
                case CardModel card:
                    // Storing the edited card before the reload makes BuildCard select it in the
                    // new list.
                    UpdateSelectedCard(card);
                    await UpdatePaymentInfoCacheAsync();
                    break;
            }
        }

        #endregion

        #region Utils

        async Task UpdatePaymentInfoCacheAsync()
        {
            var result = await PaymentManager.GetPaymentInfoAsync();
            // A null result keeps the current list; otherwise the cache is saved before the list
            // is rebuilt from the fresh entity.
            if (result != null)
            {
                PaymentManager.SaveLocalCache(result);

                // Assigning a new list through the property raises change notification; the
                // fallback below repeats the one in InitializeData.
                CardModels =
                    new List<SelectableCardViewModel>(
                        result.Entity.Cards.Select(BuildCard)
                    );

                if (CardModels.Count == 1 || CardModels.Any() && !CardModels.Any(x => x.IsSelected))
                {
                    CardModels.First().IsSelected = true;
                }
            }
        }

        SelectableCardViewModel BuildCard(CardModel model)
        {
            // Changes the passed CardModel itself, flagging it as default when its ID matches the
            // stored default card ID.
            model.IsDefault = SharedPreferences.DefaultCardId == model.Id;

            return new SelectableCardViewModel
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
        #endregion
    }
}
