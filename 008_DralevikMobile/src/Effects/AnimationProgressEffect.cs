using System;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Dralevik.Mobile.Controls.WebBrowserControls;
using Dralevik.Mobile.Log;

namespace Dralevik.Mobile.Effects
{
    /// <summary>
    /// Class for animatation ProgressBar effect
    /// </summary>
    public static class AnimationProgressEffect
    {
        /// <summary>
        /// Define progress effect
        /// </summary>
        public static BindableProperty AnimatedProgressProperty =
            BindableProperty.CreateAttached(
                
                // Define name property
                propertyName: "AnimatedProgress",
                
                // Return type is double (progress),
                returnType: typeof(double),

                // Owner type
                declaringType: typeof(GradientProgressBar),

                // Default value (0 = empty)
                defaultValue: 0.0, 

                // One way property change
                defaultBindingMode: BindingMode.OneWay,
                validateValue: null,
                propertyChanged: (bindable, oldvalue, newvalue) => 
                    ProgressBarProgressChanged((GradientProgressBar) bindable, (double) newvalue),
                propertyChanging: null,
                coerceValue: null,
                defaultValueCreator: null);

        /// <summary>
        /// Update time
        /// </summary>
        public const int TimeUpdate = 250;
        
        /// <summary>
        /// Animation ProgressBar
        /// </summary>
        static void ProgressBarProgressChanged(GradientProgressBar progressBar, double progress)
        {
            progressBar.CancelAnimations();

            // Values below 0.1 are set directly, so resetting to 0 never animates backwards.
            // Anything larger eases to the target over TimeUpdate, which is 250 ms.
            if (progress < 0.1) // Not animation
            {
                progressBar.Percentage = (float)progress;
            }
            else
            {
                ProgressTo(progressBar, progress, TimeUpdate, Easing.SinOut);
            }
        }

        // Cancellation provider to cancel the current task if necessary,
        // and spawn a new one.
        private static CancellationTokenSource _cancellationTokenSource;

        // Animates the progress bar to the value, call as ProgressTo(progressBar, value, time, easing)
        public static Task<bool> ProgressTo(GradientProgressBar progressBar, double value, uint length, Easing easing)
        {
            TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>();

            try
            {
                // Cancel natural available animation
                if (_cancellationTokenSource != null)
                {
                    _cancellationTokenSource.Cancel();
                }
            
                _cancellationTokenSource = new CancellationTokenSource();
                var cancellationToken = _cancellationTokenSource.Token;

                // Test exception
                cancellationToken.ThrowIfCancellationRequested();

                // Animation 
                progressBar.Animate(
                    name: "Percentage",
                    callback: d => progressBar.Percentage = (float)d,
                    start: progressBar.Percentage,
                    end: value,
                    length: length,
                    easing: easing,
                    finished: (d, finished) => tcs.SetResult(finished));

                // Test exception
                cancellationToken.ThrowIfCancellationRequested();
            }
            catch (OperationCanceledException e)
            {
                Logger.LogError($"Canceled exception {e.Message} in AnimationProgressEffect");
                tcs.SetResult(false);
            }
            catch (Exception e)
            {
                Logger.LogError($"Crashed animation {e.Message} in AnimationProgressEffect");
                tcs.SetResult(false);
            }
            
            return tcs.Task;
        }
    }
}
