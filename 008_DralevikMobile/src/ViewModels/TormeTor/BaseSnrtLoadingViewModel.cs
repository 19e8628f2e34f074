/*
 * Runs a timed, staged loading screen: ProceedStepAsync shows the text, icon and progress for the
 * current step, waits the step delay, then calls itself until step 8. TerminateLoading cancels the
 * wait in progress and cuts every later delay to 50 ms, so the remaining steps run through
 * quickly. After termination the text and icon no longer change once a description is shown, but
 * progress keeps moving.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.ViewModels.Base;

namespace Dralevik.Mobile.ViewModels.TormeTor
{
    public class BaseSnrtLoadingViewModel : ExtendedBindableObject
    {
        #region Constants

        /// <summary>
        /// Steps run from 1 to 8, so without termination the screen takes 8 × 1500 ms = 12 s.
        /// </summary>
        private const int  STEPS_COUNT         = 8;
        private const uint STEP_TIME           = 1500;
        private const uint TERMINATING_STEP_TIME = 50;

        #endregion

        #region Fields

        private CancellationTokenSource _currentCancellationTokenSource;
        private bool                    _terminated;
        private string                  _description;
        private string                  _iconSource;

        #endregion

        #region Properties

        public string WebPageUrl { get; }

        /// <summary>
        /// Steps are 1-based; step 1 is shown first and step 8 is the last.
        /// </summary>
        private int _step      = 1;
        private int _stepDelay = (int) STEP_TIME;

        /// <summary>
        /// Starting progress of 0 paired with the normal step time, in place until the first step
        /// runs.
        /// </summary>
        private Tuple<double, uint> _progress = new Tuple<double, uint>(0, STEP_TIME);

        #endregion

        public BaseSnrtLoadingViewModel(string webPageUrl)
        {
            WebPageUrl = webPageUrl;
        }

        #region Properties

        public string Description
        {
            get => _description;
            set => SetField(ref _description, value);
        }

        public string IconSource
        {
            get => _iconSource;
            set => SetField(ref _iconSource, value);
        }

        public Tuple<double, uint> Progress
        {
            get => _progress;
            set => SetField(ref _progress, value);
        }

        #endregion

        /// <summary>
        /// Must be called only after ProceedStepAsync has started, because the token source it
        /// cancels is created there.
        /// </summary>
        public void TerminateLoading()
        {
            _terminated  = true;
            _stepDelay   = (int) TERMINATING_STEP_TIME;
            _currentCancellationTokenSource.Cancel();
        }


        public async Task ProceedStepAsync()
        {
            DeviceExtensions.InvokeOnMainThreadIfRequired(SetupDataForCurrentStep);

            // A new source for each step, so cancelling affects only the wait in progress; later
            // steps use the shortened delay instead.
            _currentCancellationTokenSource = new CancellationTokenSource();
            try
            {
                await Task.Delay(_stepDelay, _currentCancellationTokenSource.Token);
            }
            catch
            {
                //Ignore, this is just a way to interrupt loading process because of terminating
            }

            // The step count rises after each wait, so step 8 shows and waits once and then the
            // chain ends.
            if (_step != STEPS_COUNT)
            {
                _step++;
                await ProceedStepAsync();
            }
        }

        private void SetupDataForCurrentStep()
        {
            // Once terminated, the text stays as it is unless none has been set yet.
            if (!_terminated || string.IsNullOrEmpty(Description))
                switch (_step % 6)
                {
                    case 1:
                        Description = AppResources.SnrtLoadingDescription1;
                        IconSource  = "ic_snrt_loading_1";
                        break;
                    case 2:
                        Description = AppResources.SnrtLoadingDescription2;
                        IconSource  = "ic_snrt_loading_2";
                        break;
                    case 3:
                        Description = AppResources.SnrtLoadingDescription3;
                        IconSource  = "ic_snrt_loading_3";
                        break;
                    case 4:
                        Description = AppResources.SnrtLoadingDescription4;
                        IconSource  = "ic_snrt_loading_1";
                        break;
                    case 5:
                        Description = AppResources.SnrtLoadingDescription5;
                        IconSource  = "ic_snrt_loading_2";
                        break;
                    case 0:
                        Description = AppResources.SnrtLoadingDescription6;
                        IconSource  = "ic_snrt_loading_3";
                        break;
                }

            // For example, step 3 of 8 gives 0.375 with 1500, or 50 after termination.
            Progress = new Tuple<double, uint>((double) _step / STEPS_COUNT, (uint) _stepDelay);
        }
    }
}
