/*
 * Biometry kinds available on a device, with None as the default value 0.
 */
namespace Dralevik.Mobile.Enums
{
    public enum BiometryType
    {
        None,
        TouchId,
        FaceId
    }
}
