/*
 * Keeps three registries of app-lifecycle subscribers, one each for start, resume and pause, and
 * passes each lifecycle callback to the matching registry. Subscribers are keyed by their concrete
 * runtime type, so each registry holds at most one subscriber per class. Each dispatch method
 * loops over a snapshot of its registry and calls only the subscribers whose CanBeInvoked is true
 * at that moment, so a subscriber can stay registered while being skipped.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Dralevik.Mobile.Interfaces.Handlers;

namespace Dralevik.Mobile.Handlers
{
    public class LifecycleHandler : ILifecycleHandler
    {
        /// <summary>
        /// Keyed by subscriber.GetType(): a second instance of an already registered class is
        /// ignored on subscribe, and unsubscribing any instance of that class removes whichever one
        /// is registered.
        /// </summary>
        private readonly ConcurrentDictionary<Type, IAppStartHandler> _appStartSubscribers = new ConcurrentDictionary<Type,IAppStartHandler >();
        private readonly ConcurrentDictionary<Type, IAppResumeHandler> _appResumeSubscribers = new ConcurrentDictionary<Type,IAppResumeHandler >();
        private readonly ConcurrentDictionary<Type, IAppPauseHandler> _appPauseSubscribers = new ConcurrentDictionary<Type,IAppPauseHandler >();

        /// <summary>
        /// Copies the values into a list first, so subscriptions that a handler changes during the
        /// loop do not affect this pass. Each OnStartAsync is awaited before the next one starts,
        /// so start handlers run one after another.
        /// </summary>
        public async void OnStart()
        {
            var subscribers = new List<IAppStartHandler>(_appStartSubscribers.Values);

            foreach (var subscriber in subscribers)
            {
                if (subscriber.CanBeInvoked)
                {
                    await subscriber.OnStartAsync();
                }
            }
        }

        public void OnResume()
        {
            var subscribers = new List<IAppResumeHandler>(_appResumeSubscribers.Values);

            foreach (var subscriber in subscribers)
            {
                if (subscriber.CanBeInvoked)
                {
                    // Not awaited: each resume handler is started and the loop moves straight on,
                    // so handlers may overlap and OnResume returns before they finish.
                    subscriber.OnResumeAsync();
                }
            }
        }

        public void OnPause()
        {
            var subscribers = new List<IAppPauseHandler>(_appPauseSubscribers.Values);

            foreach (var subscriber in subscribers)
            {
                if (subscriber.CanBeInvoked)
                {
                    subscriber.OnPauseAsync();
                }
            }
        }

        #region Subscription Methods

        public void SubscribeOnAppStart(IAppStartHandler subscriber)
        {
            if (!_appStartSubscribers.ContainsKey(subscriber.GetType()))
            {
                _appStartSubscribers.TryAdd(subscriber.GetType(), subscriber);
            }
        }

        public void UnsubscribeOnAppStart(IAppStartHandler subscriber)
        {
            if (_appStartSubscribers.ContainsKey(subscriber.GetType()))
            {
                _appStartSubscribers.TryRemove(subscriber.GetType(), out _);
            }
        }

        public void SubscribeOnAppResume(IAppResumeHandler subscriber)
        {
            if (!_appResumeSubscribers.ContainsKey(subscriber.GetType()))
            {
                _appResumeSubscribers.TryAdd(subscriber.GetType(), subscriber);
            }
        }

        public void UnsubscribeOnAppResume(IAppResumeHandler subscriber)
        {
            if (_appResumeSubscribers.ContainsKey(subscriber.GetType()))
            {
                _appResumeSubscribers.TryRemove(subscriber.GetType(), out _);
            }
        }

        public void SubscribeOnAppPause(IAppPauseHandler subscriber)
        {
            if (!_appPauseSubscribers.ContainsKey(subscriber.GetType()))
            {
                _appPauseSubscribers.TryAdd(subscriber.GetType(), subscriber);
            }
        }

        public void UnsubscribeOnAppPause(IAppPauseHandler subscriber)
        {
            if (_appPauseSubscribers.ContainsKey(subscriber.GetType()))
            {
                _appPauseSubscribers.TryRemove(subscriber.GetType(), out _);
            }
        }

        /// <summary>
        /// Empties the registry outright, without calling the removed subscribers.
        /// </summary>
        public void UnsubscribeAllOnAppStart()
        {
            _appStartSubscribers.Clear();
        }

        public void UnsubscribeAllOnAppResume()
        {
            _appResumeSubscribers.Clear();
        }

        public void UnsubscribeAllOnAppPause()
        {
            _appPauseSubscribers.Clear();
        }

        #endregion
    }
}
