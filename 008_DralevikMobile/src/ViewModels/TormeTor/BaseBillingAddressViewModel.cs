/*
 * Adds a required full name to the base address validation. The name is trimmed and validated
 * first, so it is checked even when base validation fails.
 */
using System.Windows.Input;

namespace Dralevik.Mobile.ViewModels.TormeTor
{
    public class BaseBillingAddressViewModel : BaseAddressViewModel
    {
        public ICommand SameAsShippingCommand { get; set; }

        protected internal override bool ValidateForm()
        {
            FullName.Value = FullName.Value?.Trim();
            FullName.Validate();
            return base.ValidateForm() && FullName.IsValid;
        }
    }
}
