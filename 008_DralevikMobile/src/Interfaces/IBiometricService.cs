/*
 * Reports the available biometry type, for the app platform by default, and runs authentication.
 */
using System.Threading.Tasks;
using Dralevik.Mobile.Enums;

namespace Dralevik.Mobile.Interfaces
{
    public interface IBiometricService
    {
        BiometryType GetBiometryType(PlatformType type = PlatformType.App);

        Task<bool> AuthenticateAsync();
    }
}
