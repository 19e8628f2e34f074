namespace Dralevik.Mobile.Services.ConfigurationFeatures
{
    /// <summary>
    /// Read from super-tormetor; country codes are kept as one raw string.
    /// </summary>
    public class TormeTorFeatureModel
    {
        public string CountryCodes { get; set; }
    }
}
