// Stand-in for Xamarin.Essentials: there is no mail composer here; each message is recorded in Messages.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Email
    {
        private static readonly List<EmailMessage> ComposedMessages = new List<EmailMessage>();

        public static IReadOnlyList<EmailMessage> Messages
        {
            get
            {
                lock (ComposedMessages)
                {
                    return ComposedMessages.ToArray();
                }
            }
        }

        public static Task ComposeAsync(EmailMessage message)
        {
            // Never throws here; Xamarin.Essentials throws FeatureNotSupportedException when the
            // device cannot compose mail.
            lock (ComposedMessages)
            {
                ComposedMessages.Add(message);
            }

            return Task.CompletedTask;
        }
    }

    public class EmailMessage
    {
        public string Subject { get; set; }

        public string Body { get; set; }

        public List<string> To { get; set; } = new List<string>();
    }

    public class FeatureNotSupportedException : NotSupportedException
    {
        public FeatureNotSupportedException(string message) : base(message)
        {
        }
    }
}
