/*
 * Declares a Login method and a Completed event that carries a string.
 */
using System;

namespace Dralevik.Mobile.Interfaces.Platform
{
    public interface IPaypalAuthService
    {
        event EventHandler<string> Completed;

        void Login();
    }
}
