/*
 * Abstract onboarding step with a fixed index, an async action, and flags that the runner reads
 * afterward to stop or to record a failure.
 */
using System.Threading.Tasks;

namespace Dralevik.Mobile.Controllers.Base
{
    public abstract class ControllerStep
    {
        public int Index { get; }

        public bool ContinueExecution { get; protected set; } = true;

        public bool IsSomeWentWrong { get; protected set; }

        protected ControllerStep(int stepIndex)
        {
            Index = stepIndex;
        }

        public abstract Task ExecuteAsync();
    }
}
