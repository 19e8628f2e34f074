/*
 * Holds the reason, stack trace text and exception name that describe a session error.
 */
namespace Dralevik.Mobile.Models
{
    public class SessionErrorDetails
    {
		public string Reason { get; set; }
		public string Stacktrace { get; set; }
		public string ExceptionName { get; set; }
	}
}
