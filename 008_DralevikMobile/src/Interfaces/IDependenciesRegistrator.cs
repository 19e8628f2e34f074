/*
 * Registers a module's dependencies into the given container.
 */
namespace Dralevik.Mobile.Interfaces
{
    public interface IDependenciesRegistrator
    {
        void Initialize(IDependencyContainer container);
    }
}
