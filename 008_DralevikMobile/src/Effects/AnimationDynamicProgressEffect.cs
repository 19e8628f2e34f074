using System;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Dralevik.Mobile.Log;

namespace Dralevik.Mobile.Effects
{
    /// <summary>
    /// Class for animatation ProgressBar effect
    /// </summary>
    public class AnimationDynamicProgressEffect
    {
        /// <summary>
        /// Define progress effect
        /// </summary>
        public static BindableProperty AnimatedProgressProperty =
            BindableProperty.CreateAttached(
                
                // Define name property
                propertyName: "AnimatedProgress",
                
                // Return type is (double progress, uint length),
                returnType: typeof(Tuple<double, uint>),

                // Owner type
                declaringType: typeof(ProgressBar),

                // Default value (0 = empty)
                defaultValue: new Tuple<double, uint>(0, 250), 

                // One way property change
                defaultBindingMode: BindingMode.OneWay,
                validateValue: null,
                propertyChanged: (bindable, oldvalue, newvalue) => 
                    ProgressBarProgressChanged((ProgressBar) bindable, (Tuple<double, uint>) newvalue),
                propertyChanging: null,
                coerceValue: null,
                defaultValueCreator: null);
        
        
        
        /// <summary>
        /// Animation ProgressBar
        /// </summary>
        private static void ProgressBarProgressChanged(ProgressBar progressBar, Tuple<double, uint> data)
        {
            var (progress, length) = data;

            progressBar.CancelAnimations();

            // Values below 0.1, including resets to 0, are applied at once so the bar does not
            // animate backwards.
            if (progress < 0.1) // Not animation
            {
                progressBar.Progress = progress;
            }
            else
            {
                ProgressTo(progressBar, progress, length, Easing.Linear);
            }
        }

        // Cancellation provider to cancel the current task if necessary,
        // and spawn a new one.
        private static CancellationTokenSource _cancellationTokenSource;

        // Animates the progress bar to the value, call as ProgressTo(progressBar, value, time, easing)
        public static Task<bool> ProgressTo(ProgressBar progressBar, double value, uint length, Easing easing)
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
                    name: "Progress",
                    callback: d => progressBar.Progress = (float)d,
                    start: progressBar.Progress,
                    end: value,
                    length: length,
                    easing: easing,
                    finished: (d, finished) => tcs.SetResult(finished));

                // Test exception
                cancellationToken.ThrowIfCancellationRequested();
            }
            catch (OperationCanceledException e)
            {
                Logger.LogError($"Canceled exception {e.Message} in AnimationDynamicProgressEffect");
                tcs.SetResult(false);
            }
            catch (Exception e)
            {
                Logger.LogError($"Crashed animation {e.Message} in AnimationDynamicProgressEffect");
                tcs.SetResult(false);
            }
            
            return tcs.Task;
        }
    }
}
