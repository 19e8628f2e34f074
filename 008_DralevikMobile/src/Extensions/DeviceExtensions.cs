/*
 * Marshals work onto the Xamarin.Forms main thread and picks values or actions by device idiom
 * (tablet vs. anything else) or runtime platform (Android vs. anything else). The async
 * main-thread variants pass the lambda's outcome back through a TaskCompletionSource, so callers
 * can await the result and observe its exceptions.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Dralevik.Mobile.Extensions
{
    public static class DeviceExtensions
    {
        public static void InvokeOnMainThreadIfRequired(Action action)
        {
            if (Device.IsInvokeRequired)
            {
                Device.BeginInvokeOnMainThread(action);
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// The delegate runs directly when already on the main thread and is posted there
        /// otherwise. The lambda is async void, so the try/catch is what forwards its result or
        /// exception to the awaited task instead of letting it surface on the main thread.
        /// </summary>
        public static async Task<T> InvokeOnMainThreadAsync<T>(Func<Task<T>> action)
        {
            var tcs = new TaskCompletionSource<T>();

            InvokeOnMainThreadIfRequired(async () =>
            {
                try
                {
                    tcs.TrySetResult(await action());
                }
                catch (Exception e)
                {
                    tcs.TrySetException(e);
                }
            });

            return await tcs.Task;
        }

        public static async Task InvokeOnMainThreadAsync(Func<Task> action)
        {
            var tcs = new TaskCompletionSource<object>();

            InvokeOnMainThreadIfRequired(async () =>
            {
                try
                {
                    // If action is null, the awaited expression is null, and awaiting it throws
                    // NullReferenceException; the catch turns that into a faulted task.
                    await action?.Invoke();

                    tcs.TrySetResult(null);
                }
                catch (Exception e)
                {
                    tcs.TrySetException(e);
                }
            });

            await tcs.Task;
        }

        /// <summary>
        /// Wraps a synchronous action as an already completed task, so it reuses the main-thread
        /// marshalling and exception forwarding of the Func&lt;Task&gt; overload.
        /// </summary>
        public static async Task InvokeOnMainThreadAsync(Action action) => await InvokeOnMainThreadAsync(() =>
        {
            action?.Invoke();

            return Task.CompletedTask;
        });

        /// <summary>
        /// Any idiom other than Tablet takes the phone value. tablet defaults to default(T), so
        /// omitting it yields null or zero on tablets.
        /// </summary>
        public static T OnDevice<T>(this T phone, T tablet = default) =>
        Device.Idiom == TargetIdiom.Tablet ? tablet : phone;

        public static void OnDevice(Action phone = null, Action tablet = null)
        {
            if (Device.Idiom == TargetIdiom.Tablet)
            {
                tablet?.Invoke();
            }
            else
            {
                phone?.Invoke();
            }
        }

        /// <summary>
        /// Returns null when the delegate for the current idiom is not given, and awaiting that
        /// null throws; the Func-based OnPlatform overloads behave the same way.
        /// </summary>
        public static Task OnDevice(Func<Task> phone = null, Func<Task> tablet = null) =>
              Device.Idiom == TargetIdiom.Tablet
              ? tablet?.Invoke()
              : phone?.Invoke();

        /// <summary>
        /// Only Android is tested, so every other platform receives the first argument, not just
        /// iOS.
        /// </summary>
        public static T OnPlatform<T>(this T iOS, T Android = default) =>
                Device.RuntimePlatform == Device.Android ? Android : iOS;

        public static void OnPlatform(Action iOS = null, Action Android = null)
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                Android?.Invoke();
            }
            else
            {
                iOS?.Invoke();
            }
        }

        public static Task OnPlatform(Func<Task> iOS = null, Func<Task> Android = null)
        {
            return Device.RuntimePlatform == Device.Android
                  ? Android?.Invoke()
                  : iOS?.Invoke();
        }

        public static Task<T> OnPlatform<T>(Func<Task<T>> iOS = null, Func<Task<T>> Android = null)
        {
            return Device.RuntimePlatform == Device.Android
                  ? Android?.Invoke()
                  : iOS?.Invoke();
        }

        /// <summary>
        /// Unlike the other overloads, both delegates are required here, because the selected one
        /// is invoked without a null check.
        /// </summary>
        public static T OnPlatform<T>(Func<T> iOS, Func<T> Android)
        {
            return Device.RuntimePlatform == Device.Android
                  ? Android.Invoke()
                  : iOS.Invoke();
        }
    }
}
