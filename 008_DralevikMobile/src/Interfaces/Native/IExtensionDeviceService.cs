/*
 * Declares disposable queries for safe-area thickness, an IsXFamily check and screen size.
 */
using System;
using Xamarin.Forms;

namespace Dralevik.Mobile.Interfaces.Native
{
    public interface IExtensionDeviceService : IDisposable
    {
        Thickness GetSafeArea();

        bool IsXFamily();

        Size GetScreenSize();
    }
}
