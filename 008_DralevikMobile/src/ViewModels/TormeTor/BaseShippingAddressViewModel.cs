/*
 * Shipping-address form that turns on autocomplete, trims and validates first name, last name and
 * phone on top of the base address checks, and turns the filled form into an AddressModel for the
 * checkout call.
 */
using System;
using Dralevik.Mobile.Models;


namespace Dralevik.Mobile.ViewModels.TormeTor
{
    public class BaseShippingAddressViewModel : BaseAddressViewModel
    {
        public BaseShippingAddressViewModel()
        {
            HasAutocomplete = true;
        }

        protected internal override bool ValidateForm()
        {
            // Trimming happens before Validate, so a value of only spaces is checked as empty; a
            // null value stays null.
            FirstName.Value = FirstName.Value?.Trim();
            LastName.Value  = LastName.Value?.Trim();
            Phone.Value     = Phone.Value?.Trim();
            FirstName.Validate();
            LastName.Validate();
            Phone.Validate();

            // All three fields are validated before this line, so each one shows its state even
            // when the base validation fails.
            return base.ValidateForm() && FirstName.IsValid && LastName.IsValid && Phone.IsValid;
        }

        /// <summary>
        /// The address the form holds, as the checkout API takes it (a US address, no id).
        /// </summary>
        public AddressModel CreateAddressModel()
        {
            return new AddressModel
            {
                AddressLine1 = Address.Value,
                AddressLine2 = ApartmentOrSuite,
                City = City.Value,
                Country = "US",
                State = State.Value,
                Zip = PostalCode.Value,
                FullName = $"{FirstName.Value} {LastName.Value}",
                PhoneNumber = Phone.Value
            };
        }
    }
}
