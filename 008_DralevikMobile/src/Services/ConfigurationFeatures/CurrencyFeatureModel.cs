namespace Dralevik.Mobile.Services.ConfigurationFeatures
{
    /// <summary>
    /// Empty marker; its presence under currency-preference shows the currency picker.
    /// </summary>
    public class CurrencyFeatureModel
    {
        public CurrencyFeatureModel() { }
    }
}
