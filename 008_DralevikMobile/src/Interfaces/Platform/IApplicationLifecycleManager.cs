/*
 * Declares one parameterless MoveToBackground method with no return value.
 */
namespace Dralevik.Mobile.Interfaces.Platform
{
    public interface IApplicationLifecycleManager
    {
        void MoveToBackground();
    }
}
