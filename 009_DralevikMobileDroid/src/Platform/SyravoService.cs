/*
 * Opens the chat messaging screen and resets the chat identity. Both actions first wait up to 20
 * seconds for Chat.Instance to exist. A flag keeps a second OpenChatPageAsync call from starting
 * while the first is still waiting; that call returns at once.
 */
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces.Platform;
using System;
using System.Threading.Tasks;
using Syravo.Chat;
using Syravo.Messaging;

namespace Dralevik.Mobile.Droid.Platform
{
    public class SyravoService : ISyravoService
    {
        /// <summary>
        /// True only while WaitSyravoInitAsync is actually polling; LogoutAsync doesn't check it.
        /// </summary>
        private bool _isSyravoWaiting = false;

        public async Task OpenChatPageAsync(string name = null, string email = null, string phoneNumber = null)
        {
            if (_isSyravoWaiting)
                return;

            await WaitSyravoInitAsync();

            // The UI work runs on the main thread and is skipped when there's no MainActivity.
            DeviceExtensions.InvokeOnMainThreadIfRequired(() =>
            {
                if (MainActivity.Instance != null)
                {
                    var configuration = ChatConfiguration.InvokeBuilder()
                        .WithPreChatFormEnabled(false)
                        .WithOfflineFormEnabled(false)
                        .WithAgentAvailabilityEnabled(false)
                        .Build();
                    // Visitor info, with the department set to "Support", is set only when a name
                    // is given; email and phone are passed as received, even if null.
                    if (!string.IsNullOrEmpty(name) && Chat.Instance != null)
                    {
                        var visitorInfo = ChatProvidersConfiguration.InvokeBuilder()
                            .WithDepartment("Support")
                            .WithVisitorInfo(VisitorInfo.InvokeBuilder()
                                                        .WithName(name)
                                                        .WithEmail(email)
                                                        .WithPhoneNumber(phoneNumber)
                                        .Build()
                        )
                        .Build();
                        Chat.Instance.ChatProvidersConfiguration = visitorInfo;
                    }
                    var chatEngine = ChatEngine.Engine();
                    MessagingActivity.Builder()
                            .WithEngines(chatEngine)
                            .Show(MainActivity.Instance, configuration);
                }
            });
        }

        public async Task LogoutAsync()
        {
            await WaitSyravoInitAsync();
            Chat.Instance?.ResetIdentity();
        }

        /// <summary>
        /// Polls every 100 ms for at most 200 tries, which is 20 seconds. After that it returns
        /// even if Chat.Instance is still null, so callers must cope with a missing instance.
        /// </summary>
        private async Task WaitSyravoInitAsync()
        {
            int iterations = 0;
            while (Chat.Instance == null && iterations < 200)
            {
                // The flag is set only when polling runs, so if Chat.Instance already exists it
                // stays false.
                _isSyravoWaiting = true;
                await Task.Delay(100);
                iterations++;
            }
            _isSyravoWaiting = false;
        }
    }
}
