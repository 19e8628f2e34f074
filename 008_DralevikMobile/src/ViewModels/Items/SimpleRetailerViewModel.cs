/*
 * Copies a stored retailer entity into a selectable list item and derives a pre-launch plus stake
 * from its stake.
 */
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Storage.Models;

namespace Dralevik.Mobile.ViewModels.Items
{
    public class SimpleRetailerViewModel : SelectableItemViewModel
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Domain { get; set; }

        public string LogoImageUri { get; set; }

        public double? Stake { get; set; }

        public double? PlusStake { get; set; }

        public bool IsStorePageAvailable { get; set; }

        /// <summary>
        /// Gives a plus value only when the stake qualifies for plus pre-launch; otherwise it is
        /// null.
        /// </summary>
        public double? PreLaunchPlusStake => Stake.IsPlusPreLaunchAvailable() ? Stake.GetCashbackPlusValue() : (double?)null;

        public RetailerEntity Model { get; }

        /// <summary>
        /// The fields are copied once here, so later changes to these properties do not alter
        /// Model.
        /// </summary>
        public SimpleRetailerViewModel(RetailerEntity retailerEntity)
        {
            Model = retailerEntity;

            Id = retailerEntity.RegionalId;
            Name = retailerEntity.Name;
            Domain = retailerEntity.Domain;
            LogoImageUri = retailerEntity.LogoImageUri;
            Stake = retailerEntity.Stake;
            PlusStake = retailerEntity.PlusStake;
            IsStorePageAvailable = retailerEntity.IsStorePageAvailable;
        }
    }
}
