/*
 * Empty model with no properties: its feature entry yields an instance but no settings.
 */
namespace Dralevik.Mobile.Services.ConfigurationFeatures
{
    public class BlackFridayFeatureModel
    {
        public BlackFridayFeatureModel() { }
    }
}
