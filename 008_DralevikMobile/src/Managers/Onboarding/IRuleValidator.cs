/*
 * Declares asynchronous validation over any number of BaseRule arguments through params.
 */
using System.Threading.Tasks;

namespace Dralevik.Mobile.Managers.Onboarding
{
    public interface IRuleValidator
    {
        Task ValidateAsync(params BaseRule[] rules);
    }
}
