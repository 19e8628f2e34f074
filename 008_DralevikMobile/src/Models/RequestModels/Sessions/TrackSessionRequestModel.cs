/*
 * Carries session-tracking data: screen resolution as text, launch source as a LaunchAppType, and
 * a launch flag.
 */
using Dralevik.Mobile.Enums;

namespace Dralevik.Mobile.Models.RequestModels.Sessions
{
    public class TrackSessionRequestModel
    {
        public string ScreenResolution
        {
            get; set;
        }

        public LaunchAppType Source
        {
            get; set;
        }

        public bool IsMobileApplicationLaunched
        {
            get; set;
        }
    }
}
