/*
 * Declares a single parameterless Invalidate method with no return value.
 */
namespace Dralevik.Mobile.Interfaces.Managers
{
    public interface IInvalidatable
    {
        void Invalidate();
    }
}
