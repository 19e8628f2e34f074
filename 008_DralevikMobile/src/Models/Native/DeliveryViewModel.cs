using Dralevik.Mobile.Resources;
using Dralevik.Mobile.ViewModels.Base;

namespace Dralevik.Mobile.Models.Native
{
    /// <summary>
    /// One delivery option: a method with the rate that applies to the item's price.
    /// </summary>
    public class DeliveryViewModel : ExtendedBindableObject
    {
        private bool _isSelected;

        public string Name { get; }

        public string Description { get; }

        public double Cost { get; }

        /// <summary>
        /// A free delivery shows the "free" text instead of $0.00.
        /// </summary>
        public string CostString => Cost == 0 ? AppResources.Free : $"${Cost:N2}";

        public bool IsSelected
        {
            get => _isSelected;
            set => SetField(ref _isSelected, value);
        }

        public DeliveryViewModel(DeliveryMethodModel method, RateModel rate)
        {
            Name = method.Name;
            Description = rate.Description;
            Cost = rate.Cost;
        }
    }
}
