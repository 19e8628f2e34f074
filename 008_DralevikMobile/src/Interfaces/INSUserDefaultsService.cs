/*
 * Removes a single value from NSUserDefaults by key.
 */
namespace Dralevik.Mobile.Interfaces
{
    public interface INSUserDefaultsService
    {
        void RemoveValueForKey(string key);
    }
}
