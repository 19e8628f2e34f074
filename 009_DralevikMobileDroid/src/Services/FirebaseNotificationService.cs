/*
 * Exported Android service that receives Firebase Cloud Messaging events. When created, it
 * initialises Forms, analytics and the analytics user if that has not happened yet. Each refreshed
 * registration token is stored in shared preferences. Incoming messages are built into system
 * notifications through ServiceHelper.CreateNotification and posted with NotificationManager.
 * Silent pushes are not shown but go to the silent-push broadcaster. Failures in each branch are
 * reported to AnalyticsService instead of being thrown.
 */
using AndroidX.Core.App;
using Firebase.Messaging;
using Newtonsoft.Json;
using Dralevik.Mobile.Droid.Helpers;
using Dralevik.Mobile.Droid.Platform.AnalyticServices;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Services;
using System;
using System.Linq;
using Android.App;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Com.Braze.Push;
using Java.Net;

namespace Dralevik.Mobile.Droid.Services
{
    [Service(Exported = true)]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class FirebaseNotificationService : FirebaseMessagingService
    {
        // Data keys the Braze branch reads for the notification title and message text.
        private const string TitleKey = "t";
        private const string MessageKey = "a";
        // A Braze payload is built here only when it has a non-empty uri. The channel id key names
        // the notification channel to post on.
        public const string AppboyUriKey = "uri";
        public const string AppboyUseWebViewKey = "ab_use_webview";
        public const string AppboyNotificationChannelIdKey = "ab_nc";

        public override void OnCreate()
        {
            base.OnCreate();

            // Firebase can start this service without the app's UI having run. Forms, the
            // DependencyService container and analytics must be ready before any message handler
            // uses them.
            if (!AnalyticServiceInitializer.IsInitialized)
            {
                Xamarin.Forms.Forms.Init(this, null);
                AnalyticServiceInitializer.Initialize(this);

                var prefs = DependencyService.Container.Resolve<ISharedPreferences>();
                AnalyticsService.Instance.SetupUser(prefs.UserId, prefs.UserEmail);
            }
        }

        public override void OnNewToken(string p0)
        {
            // The new token is stored only when preferences resolve. Otherwise it is dropped.
            base.OnNewToken(p0);
            var prefs = DependencyService.Container.Resolve<ISharedPreferences>();
            if (prefs != null)
            {
                prefs.DeviceToken = p0;
            }
        }
        
        // Order matters: Braze first, then Syravo (a "data" key with a known type), then the
        // app's own model. A message is shown or broadcast by at most one branch.
        public override void OnMessageReceived(RemoteMessage message)
        {
            if (BrazeFirebaseMessagingService.IsBrazePushNotification(message))
            {
                var augmentedInfo = message?.Data?.ToDictionary(x => x.Key, x => x.Value);
                // All four keys must be present and uri non-empty. If any is missing, Braze's own
                // handler displays the message.
                if (augmentedInfo.TryGetValue(AppboyUriKey, out var uri)
                    && !string.IsNullOrEmpty(uri)
                    && augmentedInfo.TryGetValue(AppboyNotificationChannelIdKey, out var channelId)
                    && augmentedInfo.TryGetValue(MessageKey, out var message1)
                    && augmentedInfo.TryGetValue(TitleKey, out var title))
                {
                    var (builder, id) = ServiceHelper.CreateNotification(this, channelId, title, message1,
                        JsonConvert.SerializeObject(augmentedInfo), PendingIntentFlags.Immutable | PendingIntentFlags.UpdateCurrent);
                    NotificationManager.FromContext(BaseContext).Notify(id, builder.Build());
                }
                else
                {
                    BrazeFirebaseMessagingService.HandleBrazeRemoteMessage(BaseContext, message);
                }

                return;
            }

            // Syravo detection returns null on any parse failure, so malformed "data" falls
            // through to the app-model branch.
            var syravoPushNotificationDataModel = GetSyravoDataFromRemoteMessage(message);
            if (syravoPushNotificationDataModel != null)
            {
                try
                {
                    // Uses a fixed channel, the author as the title, and the literal "syravo" as
                    // the payload.
                    var (builder1, id1) = ServiceHelper.CreateNotification(this, "push_notifications_channel",
                        syravoPushNotificationDataModel.Author, syravoPushNotificationDataModel.Message, "syravo",
                        PendingIntentFlags.Immutable | PendingIntentFlags.UpdateCurrent);
                    NotificationManager.FromContext(this).Notify(id1, builder1.Build());
                }
                catch (Exception e)
                {
                    AnalyticsService.TrackException(e);
                }
            }
            else
            {
                try
                {
                    var dictionary = message?.Data?.ToDictionary(x => x.Key, x => x.Value);
                    // A message with no data produces no notification.
                    if (dictionary is { } && dictionary.Any())
                    {
                        var pushNotificationModel = dictionary.ToObject<PushNotificationModel>();
                        // Silent pushes are never displayed. HeartbeatService is subscribed for
                        // Heartbeat notifications before the model is sent.
                        if (pushNotificationModel.IsSilent)
                        {
                            var broadcaster = DependencyService.Container.Resolve<ISilentPushNotificationsBroadcaster>();
                            broadcaster.Subscribe(
                                DependencyService.Container.Resolve<Dralevik.Mobile.Services.HeartbeatService>(),
                                Enums.NotificationType.Heartbeat);
                            broadcaster.Send(pushNotificationModel);
                        }
                        else if (pushNotificationModel.AlertData is { })
                        {
                            var (builder2, id2) = ServiceHelper.CreateNotification(this, "push_notifications_channel",
                                pushNotificationModel.AlertData.Title, pushNotificationModel.AlertData.Body,
                                pushNotificationModel.Payload, PendingIntentFlags.Immutable | PendingIntentFlags.UpdateCurrent);

                            // The image is downloaded in this call before posting. A missing URL
                            // or failed download gives a null large icon.
                            builder2.SetLargeIcon(GetBitmapFromUrl(pushNotificationModel.Image));
                            NotificationManager.FromContext(this).Notify(id2, builder2.Build());
                        }
                    }
                }
                catch (Exception e)
                {
                    AnalyticsService.TrackException(e);
                }
            }
        }

        private Bitmap GetBitmapFromUrl(string imageUrl)
        {
            Bitmap bitmap = null;
            if (!string.IsNullOrEmpty(imageUrl))
            {
                try
                {
                    // Plain http URLs are rewritten to https before connecting.
                    imageUrl = imageUrl.Replace("http://", "https://");
                    var connection = (new URL(imageUrl).OpenConnection()) as HttpURLConnection;
                    connection.DoInput = true;
                    connection.Connect();
                    // DecodeStream returns null when the response is not a decodable image.
                    bitmap = BitmapFactory.DecodeStream(connection.InputStream);
                }
                catch (Exception e)
                {
                    // Failures are only logged, not tracked in analytics, and the method returns
                    // null.
                    Log.Logger.LogError("FirebaseNotificationService.GetBitmapFromUrl: " + e.Message);
                }
            }

            return bitmap;
        }

        private SyravoPushNotificationDataModel GetSyravoDataFromRemoteMessage(RemoteMessage message)
        {
            try
            {
                var dictionary = message?.Data?.ToDictionary(x => x.Key, x => x.Value);
                // Only the value under "data" is parsed, as JSON.
                if (dictionary is { } && dictionary.ContainsKey("data"))
                {
                    var syravoPushNotificationDataModel = JsonConvert.DeserializeObject<SyravoPushNotificationDataModel>(dictionary["data"]);
                    // An unknown type yields null, so the caller tries the app's own model
                    // instead.
                    if (syravoPushNotificationDataModel is { } && syravoPushNotificationDataModel.Type != Enums.SyravoNotificationType.Unknown)
                    {
                        return syravoPushNotificationDataModel;
                    }
                }
            }
            catch (Exception e)
            {
                AnalyticsService.TrackException(e);
            }

            return null;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Detach leaves any notification posted as a foreground one on screen after the
            // service stops.
            StopForeground(StopForegroundFlags.Detach);
        }
    }
}
