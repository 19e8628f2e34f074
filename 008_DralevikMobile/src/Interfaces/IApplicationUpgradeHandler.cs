/*
 * Upgrade hook tied to one specific app Version through ForVersion.
 */
using System;
using System.Threading.Tasks;

namespace Dralevik.Mobile.Interfaces
{
    public interface IApplicationUpgradeHandler
    {
        Version ForVersion { get; }

        Task OnApplicationUpgradedAsync();
    }
}
