/*
 * Defines three log categories, Event, Info and Error, numbered from zero.
 */
namespace Dralevik.Mobile.Log
{
    public enum LogType
    {
        Event,
        Info,
        Error
    }
}
