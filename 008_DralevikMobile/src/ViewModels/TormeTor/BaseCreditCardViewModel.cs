/*
 * Keeps a card form's number, expiry date, CVV and cardholder name as validatable strings, on top
 * of the address form this class extends. The constructor attaches each field's rules. The
 * text-changed commands clear a field's shown error as soon as the user edits it, without
 * re-running its rules. ValidateCard runs the card rules, and ValidateForm combines them with the
 * base form check and a full-name check.
 */
using System;
using System.Windows.Input;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Validations;
using Dralevik.Mobile.Validations.Rules;
using Xamarin.Forms;

namespace Dralevik.Mobile.ViewModels.TormeTor
{
    public class BaseCreditCardViewModel : BaseAddressViewModel
    {
        bool _hasShippingAddress;
        ICommand _cardholderNameTextChangedCommand;
        ICommand _cardNumberTextChangedCommand;
        ICommand _expiryDateTextChangedCommand;
        ICommand _cvvTextChangedCommand;
        AddressModel _shippingAddress;


        public ValidatableObject<string> CardNumber { get; }

        public ValidatableObject<string> ExpiryDate { get; }

        public ValidatableObject<string> Cvv { get; }

        public ValidatableObject<string> CardholderName { get; }

        public bool HasShippingAddress
        {
            get => _hasShippingAddress;
            set => SetField(ref _hasShippingAddress, value);
        }


        public AddressModel ShippingAddress
        {
            get => _shippingAddress;
            set => SetField(ref _shippingAddress, value);
        }

        public ICommand SameAsShippingCommand { get; set; }

        /// <summary>
        /// Each text-changed command is created on first read and cached in its field, so every
        /// binding gets the same instance.
        /// </summary>
        public ICommand CardNumberTextChangedCommand =>
            _cardNumberTextChangedCommand ??
            (_cardNumberTextChangedCommand = new Command(OnCardNumberTextChangedCommand));


        public ICommand ExpiryDateTextChangedCommand =>
            _expiryDateTextChangedCommand ??
            (_expiryDateTextChangedCommand = new Command(OnExpiryDateTextChangedCommand));


        public ICommand CvvTextChangedCommand => _cvvTextChangedCommand ??
                                                 (_cvvTextChangedCommand = new Command(OnCvvTextChangedCommand));


        public ICommand CardholderNameTextChangedCommand =>
            _cardholderNameTextChangedCommand ??
            (_cardholderNameTextChangedCommand = new Command(OnCardholderNameTextChangedCommand));


        public BaseCreditCardViewModel()
        {
            HasAutocomplete = true;

            CardNumber = new ValidatableObject<string>
            {
                Validations =
                {
                    new IsNotNullOrEmptyRule(AppResources.CreditCardNumberRequired),
                    new CardNumberRule()
                }
            };

            ExpiryDate = new ValidatableObject<string>
            {
                Validations =
                {
                    new IsNotNullOrEmptyRule(AppResources.ExpiryDateRequired),
                    new CardExpiryDateRule()
                }
            };

            // All three CVV rules share one message, so an empty value and a length outside 3 to 4
            // characters all show the same text.
            Cvv = new ValidatableObject<string>
            {
                Validations =
                {
                    new IsNotNullOrEmptyRule(AppResources.CVVMustContainNumbers),
                    new MinNumberOfCharactersRule(3, AppResources.CVVMustContainNumbers),
                    new MaxNumberOfCharactersRule(4, AppResources.CVVMustContainNumbers)
                }
            };

            CardholderName = new ValidatableObject<string>
            {
                Validations =
                {
                    new FirstAndLastNameRule(AppResources.CardholderFullNameRequired)
                }
            };
        }

        /// <summary>
        /// Only flips IsValid back to true to hide a stale error while typing; the rules run again
        /// only when ValidateCard is called.
        /// </summary>
        void OnCardNumberTextChangedCommand()
        {
            if (!CardNumber.IsValid)
            {
                CardNumber.IsValid = true;
            }
        }

        void OnExpiryDateTextChangedCommand()
        {
            if (!ExpiryDate.IsValid)
            {
                ExpiryDate.IsValid = true;
            }
        }

        void OnCvvTextChangedCommand()
        {
            if (!Cvv.IsValid)
            {
                Cvv.IsValid = true;
            }
        }

        void OnCardholderNameTextChangedCommand()
        {
            if (!CardholderName.IsValid)
            {
                CardholderName.IsValid = true;
            }
        }


        public bool ValidateCard()
        {
            // Trimming before validation keeps leading or trailing spaces from affecting the name
            // rule; a null value stays null through the ?. operator.
            CardholderName.Value = CardholderName.Value?.Trim();
            // Each field is validated in its own call rather than inside one && chain, so every
            // invalid field is marked at once instead of stopping at the first failure.
            CardNumber.Validate();
            ExpiryDate.Validate();
            Cvv.Validate();
            CardholderName.Validate();

            return CardNumber.IsValid && ExpiryDate.IsValid && Cvv.IsValid && CardholderName.IsValid;
        }

        protected internal override bool ValidateForm()
        {
            // The full name is trimmed and validated first, so the && below only reads an already
            // computed result.
            FullName.Value = FullName.Value?.Trim();
            FullName.Validate();

            // The single & makes ValidateCard run even when the base check fails, so card errors
            // show alongside the other errors. For example, base false and card false gives false
            // with both sets marked, and the && then leaves FullName.IsValid unread.
            return base.ValidateForm() & ValidateCard() && FullName.IsValid;
        }
    }
}
