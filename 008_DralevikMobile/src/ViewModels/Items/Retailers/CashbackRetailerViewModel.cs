/*
 * Retailer item that adds a cashback rate taken from the response model's Stake, plus an optional
 * plus rate derived from it. It also carries two command parameters so a view can tell a default
 * cashback tap from a plus cashback tap.
 */
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Services;

namespace Dralevik.Mobile.ViewModels.Items.Retailers
{
    public class CashbackRetailerViewModel : BaseRetailerViewModel
    {
        #region Private Fields

        private double? _cashbackValue;
        private double? _cashbackPlusValue;

        #endregion

        #region Public Properties

        public double? CashbackValue
        {
            get => _cashbackValue;
            set => SetField(ref _cashbackValue, value);
        }

        public double? CashbackPlusValue
        {
            get => _cashbackPlusValue;
            set => SetField(ref _cashbackPlusValue, value);
        }

        public CashbackRetailerCommandParameter CashbackDefaultCommandParameter { get; }

        public CashbackRetailerCommandParameter CashbackPlusCommandParameter { get; }

        #endregion

        #region Constructors

        public CashbackRetailerViewModel(RetailerCommandParameter retailerCommandParameter) : base(retailerCommandParameter)
        {
            // Both parameters are new objects that share the original's RetailerGroup and Model.
            // Their positions start at 0 and null rather than being copied.
            CashbackDefaultCommandParameter = new CashbackRetailerCommandParameter(RetailerCommandParameter, CashbackType.Default);

            CashbackPlusCommandParameter = new CashbackRetailerCommandParameter(RetailerCommandParameter, CashbackType.Plus);



            // Read from the constructor argument directly; this is the same Model the base class
            // stores.
            CashbackValue = retailerCommandParameter.Model.Stake;

            // CashbackPlusValue is set only when a stake exists and the extension check passes,
            // and otherwise stays null.
            if (CashbackValue.HasValue && CashbackValue.IsPlusPreLaunchAvailable())
            {
                CashbackPlusValue = CashbackValue.GetCashbackPlusValue();
            }
        }
        
        #endregion
    }

    /// <summary>
    /// A RetailerCommandParameter tagged with which cashback variant was chosen.
    /// </summary>
    public class CashbackRetailerCommandParameter : RetailerCommandParameter
    {
        #region Public Properties

        public CashbackType CashbackType { get; }

        #endregion

        #region Constructors

        public CashbackRetailerCommandParameter(RetailerCommandParameter retailerCommandParameter, CashbackType cashbackType) : 
            base(retailerCommandParameter.RetailerGroup, retailerCommandParameter.Model)
        {
            CashbackType = cashbackType;
        }

        #endregion
    }
}
