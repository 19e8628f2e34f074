using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Models.ResponseModels.GoogleAutocomplete;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services.Google;
using Dralevik.Mobile.Validations;
using Dralevik.Mobile.Validations.Rules;
using Dralevik.Mobile.ViewModels.Base;
using Xamarin.Forms;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.ViewModels.TormeTor
{
    /// <summary>
    /// Shared address form: every field with its rules, the "mark as default" box and the pick of
    /// an autocomplete suggestion. The base checks only the address lines; subclasses add the name
    /// and phone fields they show.
    /// </summary>
    public abstract class BaseAddressViewModel : BasePageViewModel
    {
        #region Fields

        private string _apartmentOrSuite;
        private bool _hasAutocomplete;
        private bool _hasMarkAsDefaultCheckBox;
        private bool _isMarkAsDefaultCheckBox;
        private List<LocationPrediction> _addressPredictions = new List<LocationPrediction>();
        private ICommand _selectAddressCommand;
        private ICommand _searchAddressCommand;

        #endregion

        #region Services

        private AddressAutocompleteService AddressAutocompleteService => DependencyService.Container.Resolve<AddressAutocompleteService>();

        #endregion

        #region Properties

        public ValidatableObject<string> FirstName { get; }

        public ValidatableObject<string> LastName { get; }

        public ValidatableObject<string> FullName { get; }

        public ValidatableObject<string> Phone { get; }

        public ValidatableObject<string> Address { get; }

        public ValidatableObject<string> City { get; }

        public ValidatableObject<string> State { get; }

        public ValidatableObject<string> PostalCode { get; }

        public string ApartmentOrSuite
        {
            get => _apartmentOrSuite;
            set => SetField(ref _apartmentOrSuite, value);
        }

        public bool HasAutocomplete
        {
            get => _hasAutocomplete;
            set => SetField(ref _hasAutocomplete, value);
        }

        public bool HasMarkAsDefaultCheckBox
        {
            get => _hasMarkAsDefaultCheckBox;
            set => SetField(ref _hasMarkAsDefaultCheckBox, value);
        }

        public bool IsMarkAsDefaultCheckBox
        {
            get => _isMarkAsDefaultCheckBox;
            set => SetField(ref _isMarkAsDefaultCheckBox, value);
        }

        /// <summary>
        /// Set by the owner of the form, which decides what a tap on the box is tracked as.
        /// </summary>
        public ICommand MarkAsDefaultCommand { get; set; }

        /// <summary>
        /// Suggestions for the text typed in the address entry.
        /// </summary>
        public List<LocationPrediction> AddressPredictions
        {
            get => _addressPredictions;
            set
            {
                if (SetField(ref _addressPredictions, value))
                {
                    OnPropertyChanged(nameof(HasAddressPredictions));
                }
            }
        }

        public bool HasAddressPredictions => AddressPredictions?.Any() == true;

        /// <summary>
        /// Bound to the address entry's text changes; the parameter is the typed text.
        /// </summary>
        public ICommand SearchAddressCommand => _searchAddressCommand ??= new AsyncCommand<string>(OnSearchAddressCommandAsync);

        /// <summary>
        /// Bound by the suggestion rows of the address entry; the parameter is the tapped
        /// suggestion.
        /// </summary>
        public ICommand SelectAddressCommand => _selectAddressCommand ??= new Command<LocationPrediction>(OnSelectAddressCommand);

        #endregion

        #region Constructors

        protected BaseAddressViewModel()
        {
            FirstName = new ValidatableObject<string>
            {
                Validations =
                {
                    new LatinLettersAndWhiteSpacesRule(AppResources.LoginFillFiledError, AppResources.CanContainOnlyLatinLetters)
                }
            };

            LastName = new ValidatableObject<string>
            {
                Validations =
                {
                    new LatinLettersAndWhiteSpacesRule(AppResources.LoginFillFiledError, AppResources.CanContainOnlyLatinLetters)
                }
            };

            FullName = new ValidatableObject<string>
            {
                Validations =
                {
                    new FirstAndLastNameRule(AppResources.EnterYourFirstAndLastName)
                }
            };

            // US numbers: ten digits, whatever separators are typed between them.
            Phone = new ValidatableObject<string>
            {
                Validations =
                {
                    new IsNotNullOrEmptyRule(),
                    new NumberOfDigitsRule(10, AppResources.LoginFillFiledError)
                }
            };

            Address = new ValidatableObject<string>
            {
                Validations =
                {
                    new IsNotNullOrEmptyRule()
                }
            };

            City = new ValidatableObject<string>
            {
                Validations =
                {
                    new IsNotNullOrEmptyRule()
                }
            };

            State = new ValidatableObject<string>
            {
                Validations =
                {
                    new IsNotNullOrEmptyRule()
                }
            };

            // US zip codes have five digits.
            PostalCode = new ValidatableObject<string>
            {
                Validations =
                {
                    new IsNotNullOrEmptyRule(),
                    new NumberOfDigitsRule(5, AppResources.LoginFillFiledError)
                }
            };
        }

        #endregion

        #region Methods

        /// <summary>
        /// Every field is validated before the result is combined, so all errors show at once.
        /// </summary>
        protected internal virtual bool ValidateForm()
        {
            Address.Value = Address.Value?.Trim();
            City.Value = City.Value?.Trim();
            PostalCode.Value = PostalCode.Value?.Trim();

            Address.Validate();
            City.Validate();
            State.Validate();
            PostalCode.Validate();

            return Address.IsValid && City.IsValid && State.IsValid && PostalCode.IsValid;
        }

        /// <summary>
        /// Shows a server or validation message over the current page.
        /// </summary>
        protected Task ShowAlertAsync(string message)
        {
            var mainPage = Application.Current?.MainPage;
            return mainPage != null ? mainPage.DisplayAlert(string.Empty, message, AppResources.Ok) : Task.CompletedTask;
        }

        private async Task OnSearchAddressCommandAsync(string text)
        {
            if (!HasAutocomplete)
            {
                return;
            }

            AddressPredictions = await AddressAutocompleteService.GetAddressPredictionsAsync(text);
        }

        /// <summary>
        /// A picked suggestion fills the street, city and state it names and closes the list.
        /// </summary>
        private void OnSelectAddressCommand(LocationPrediction prediction)
        {
            if (prediction == null)
            {
                return;
            }

            TrackClickEvent("address_autocomplete");

            var address = AddressAutocompleteService.CreateAddressModel(prediction);
            Address.Value = address.AddressLine1 ?? prediction.Description;
            if (!string.IsNullOrEmpty(address.City))
            {
                City.Value = address.City;
                City.IsValid = true;
            }

            if (!string.IsNullOrEmpty(address.State))
            {
                State.Value = address.State;
                State.IsValid = true;
            }

            Address.IsValid = true;
            AddressPredictions = new List<LocationPrediction>();
        }

        #endregion
    }
}
