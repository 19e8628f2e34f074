/*
 * Empty model; its feature entry yields an instance and no settings.
 */
namespace Dralevik.Mobile.Services.ConfigurationFeatures
{
    public class ProductFeatureModel
    {
        public ProductFeatureModel() { }
    }
}
