/*
 * Holds a session record as returned by the server: its id, its start, end, last-activity and
 * update times, the owning user, and its source, platform, OS and browser details.
 */
namespace Dralevik.Mobile.Models.ResponseModels.Sessions
{
    public class SessionResponseModel
    {
        public int Id
        {
            get; set;
        }

        public System.DateTime StartTime
        {
            get; set;
        }

        /// <summary>
        /// Nullable, so a session record can come back without an end time.
        /// </summary>
        public System.DateTime? EndTime
        {
            get; set;
        }

        public System.DateTime LastActivityAt
        {
            get; set;
        }

        public System.DateTime UpdatedAt
        {
            get; set;
        }

        public int UserId
        {
            get; set;
        }

        /// <summary>
        /// A plain string here, while the request model sends a LaunchAppType.
        /// </summary>
        public string Source
        {
            get; set;
        }

        public string Platform
        {
            get; set;
        }

        public string PlatformVersion
        {
            get; set;
        }

        public string Os
        {
            get; set;
        }

        public string OsVersion
        {
            get; set;
        }

        public string Browser
        {
            get; set;
        }

        public string BrowserVersion
        {
            get; set;
        }

        /// <summary>
        /// Typed as object, unlike the string in the request model, so it holds whatever value the
        /// deserializer produces.
        /// </summary>
        public object ScreenResolution
        {
            get; set;
        }
    }
}
