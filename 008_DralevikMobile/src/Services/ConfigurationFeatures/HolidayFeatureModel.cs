/*
 * Empty model; deserializing its feature entry carries no settings.
 */
namespace Dralevik.Mobile.Services.ConfigurationFeatures
{
    public class HolidayFeatureModel
    {
        public HolidayFeatureModel() { }
    }
}
