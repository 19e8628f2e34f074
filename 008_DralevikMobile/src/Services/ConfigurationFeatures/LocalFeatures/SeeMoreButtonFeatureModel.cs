/*
 * Empty model that serves as the lookup key for a locally computed feature.
 */
namespace Dralevik.Mobile.Services.ConfigurationFeatures.LocalFeatures
{
    public class SeeMoreButtonFeatureModel
    {
        public SeeMoreButtonFeatureModel() { }
    }
}
