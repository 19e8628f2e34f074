/*
 * Shows a short toast with the application context and returns a task that is already complete; it
 * doesn't wait for the toast to finish.
 */
using Android.Content;
using Android.Widget;
using Dralevik.Mobile.Interfaces.Platform;
using System.Threading.Tasks;

namespace Dralevik.Mobile.Droid.Platform
{
    public class ToastsService : IToastsService
    {
        private Context _context => Android.App.Application.Context;

        public Task ShowToastAsync(string message)
        {
            Toast.MakeText(_context, message, ToastLength.Short).Show();

            return Task.CompletedTask;
        }
    }
}
