/*
 * Empty model; its feature entry deserializes to an instance with no settings.
 */
namespace Dralevik.Mobile.Services.ConfigurationFeatures
{
    public class MobileAutomatedCoupons
    {
        public MobileAutomatedCoupons() { }
    }
}
