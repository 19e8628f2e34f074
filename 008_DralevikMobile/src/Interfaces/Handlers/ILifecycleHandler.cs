/*
 * Declares three lifecycle entry points (start, resume and pause). Each has subscribe,
 * single-unsubscribe and unsubscribe-all methods that take a handler interface matching that
 * event.
 */
namespace Dralevik.Mobile.Interfaces.Handlers
{
    public interface ILifecycleHandler
    {
        void OnStart();

        void OnResume();

        void OnPause();

        void SubscribeOnAppStart(IAppStartHandler subscriber);

        void UnsubscribeOnAppStart(IAppStartHandler subscriber);

        void UnsubscribeAllOnAppStart();

        void SubscribeOnAppResume(IAppResumeHandler subscriber);

        void UnsubscribeOnAppResume(IAppResumeHandler subscriber);

        void UnsubscribeAllOnAppResume();

        void SubscribeOnAppPause(IAppPauseHandler subscriber);

        void UnsubscribeOnAppPause(IAppPauseHandler subscriber);

        void UnsubscribeAllOnAppPause();
    }
}
