/*
 * Declares a disposable invoker whose URL initialization returns a bool and whose script
 * invocation, with an optional getter name, returns a string.
 */
using System;
using System.Threading.Tasks;

namespace Dralevik.Mobile.Interfaces.Platform
{
    public interface IJavaScriptInvoker : IDisposable
    {
        Task<bool> InitializeAsync(string url);

        Task<string> InvokeAsync(string javaScript, string getterName = null);
    }
}
