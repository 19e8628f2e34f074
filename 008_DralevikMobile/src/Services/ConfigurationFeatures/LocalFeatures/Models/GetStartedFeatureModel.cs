/*
 * Holds a device's group and the group count it came from.
 */
namespace Dralevik.Mobile.Services.ConfigurationFeatures.LocalFeatures.Models
{
    public class GetStartedFeatureModel
    {
        public int Group { get; set; }
        public int Modulo { get; set; }
    }
}
