namespace Dralevik.Mobile.Services.ConfigurationFeatures
{
    /// <summary>
    /// Empty marker; its presence under cashback-manual-withdraw makes withdrawals manual.
    /// </summary>
    public class CashbackManualWithdrawFeatureModel
    {
        public CashbackManualWithdrawFeatureModel() { }
    }
}
