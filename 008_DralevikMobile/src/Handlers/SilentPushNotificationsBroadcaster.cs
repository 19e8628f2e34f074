/*
 * Dispatches silent push notifications to subscribers registered per notification type. Send
 * deserializes the payload into the model type mapped to that notification type and passes it to
 * every subscriber of the type. It returns true only if at least one subscriber was called; a type
 * with subscribers but no mapping is dropped and returns false. Subscribers are keyed by their
 * runtime class, so at most one instance per class and type is kept.
 */
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Log;
using Dralevik.Mobile.Models;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Dralevik.Mobile.Handlers
{
    public class SilentPushNotificationsBroadcaster : ISilentPushNotificationsBroadcaster
    {
        public bool Send(PushNotificationModel model)
        {
            bool result = false;

            if (_subscribers.ContainsKey(model.Type) && _subscribers[model.Type].Any())
            {
                foreach (var subscriber in _subscribers[model.Type])
                {
                    // The payload is deserialized again for each subscriber, so each one gets its
                    // own object. Heartbeat maps to object, which does not yield an IPushModel, so
                    // its subscribers receive null.
                    if (_notificationTypeModelV3.ContainsKey(model.Type))
                    {
                        var data = Newtonsoft.Json.JsonConvert.DeserializeObject(model.Payload, _notificationTypeModelV3[model.Type]);

                        subscriber.Value.HandleNotification(data as IPushModel);

                        result = true;
                    }
                }
            }

            if (result)
            {
                Logger.LogInfo($"Received silent PUSH-notification {model.Payload}");
            }

            return result;
        }

        /// <summary>
        /// Maps each deliverable notification type to the model its JSON payload is deserialized
        /// into; types not listed here are never delivered.
        /// </summary>
        readonly Dictionary<NotificationType, Type> _notificationTypeModelV3 = new Dictionary<NotificationType, Type>() {
            { NotificationType.TagSaved,typeof(Models.ResponseModel.Tags.ExtendedTagResponseModel) },
            { NotificationType.Heartbeat,typeof(object) }
        };

        readonly ConcurrentDictionary<NotificationType, ConcurrentDictionary<Type, ISilentPushNotificationSubscriber>> _subscribers = new ConcurrentDictionary<NotificationType, ConcurrentDictionary<Type, ISilentPushNotificationSubscriber>>();

        public void Subscribe(ISilentPushNotificationSubscriber subscriber, NotificationType notificationType)
        {
            if (!_subscribers.ContainsKey(notificationType))
            {
                _subscribers.TryAdd(notificationType, new ConcurrentDictionary<Type, ISilentPushNotificationSubscriber>());
            }

            // TryAdd keeps an existing entry, so a second instance of the same class subscribing
            // to the same type is ignored and the first stays registered.
            _subscribers[notificationType].TryAdd(subscriber.GetType(), subscriber);
        }

        public void Unsubscribe(ISilentPushNotificationSubscriber subscriber, NotificationType notificationType)
        {
            // Removal is by class rather than by instance, so any instance of the subscribed class
            // removes the registered one.
            if (_subscribers.ContainsKey(notificationType) && _subscribers[notificationType].ContainsKey(subscriber.GetType()))
            {
                _subscribers[notificationType].TryRemove(subscriber.GetType(), out _);
            }
        }

        public void UnsubscribeAll(NotificationType notificationType)
        {
            // Only the inner dictionary is emptied and the type's entry stays, so later Subscribe
            // calls reuse it.
            if (_subscribers.ContainsKey(notificationType))
            {
                _subscribers[notificationType].Clear();
            }
        }
    }
}
