/*
 * Defines two tooltip placements, Top and End.
 */
using Dralevik.Mobile.Enums;
using Xamarin.Forms;

namespace Dralevik.Mobile.Services
{
    public enum TooltipLocation
    {
        Top,

        End
    }
}
