// The launcher's host: what Android's framework does to the app, on the main thread. It creates the
// app's Application and calls its OnCreate, starts the activity an intent resolves to (OnCreate,
// OnStart, OnResume; a single-top activity already in front gets OnNewIntent instead), starts the
// app's own activities the app asks for, takes down those that finish (the one below comes back),
// follows the pages the loaded Xamarin.Forms application shows (and prints their alerts and the
// renderers that fail here), and on stop takes the activities down (OnPause, OnStop, OnDestroy).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Xamarin.Forms.Platform.Android;

namespace Launcher
{
    internal sealed class AppHost
    {
        private readonly AppPackage _package;
        private readonly Output _output;
        private readonly Instrumentation _instrumentation = new Instrumentation();
        private readonly List<Activity> _activities = new List<Activity>();

        private Xamarin.Forms.Page _shownPage;

        public AppHost(AppPackage package, Output output)
        {
            _package = package;
            _output = output;
        }

        /// <summary>Creates the application, then starts the activity the intent is for.</summary>
        public void Start(Func<Context, AppPackage, Intent> intentFactory)
        {
            var application = CreateApplication(_package.ApplicationType);
            _instrumentation.CallApplicationOnCreate(application);

            Instrumentation.ActivityStarted += OnActivityStarted;
            Instrumentation.ActivityFinished += OnActivityFinished;
            PageDisplay.ShownPageChanged += OnShownPageChanged;
            PageDisplay.AlertShown += (s, alert) => _output.Line("alert: " + alert.Title + " | " + alert.Message + " | " + string.Join(", ", alert.Buttons));
            PageDisplay.RendererFailed += (s, e) => _output.Line("renderer failed: " + e.Element.GetType().FullName + ": " + e.Exception.GetBaseException().Message);

            Launch(intentFactory(application, _package));
        }

        /// <summary>Takes the activities down, front first, as when the app's task is closed.</summary>
        public void Stop()
        {
            Instrumentation.ActivityStarted -= OnActivityStarted;
            Instrumentation.ActivityFinished -= OnActivityFinished;

            // Only the front activity is still started; the ones behind it were stopped when it came.
            for (var i = _activities.Count - 1; i >= 0; i--)
            {
                var activity = _activities[i];
                if (i == _activities.Count - 1)
                {
                    _instrumentation.CallActivityOnPause(activity);
                    _instrumentation.CallActivityOnStop(activity);
                }

                _instrumentation.CallActivityOnDestroy(activity);
            }

            _activities.Clear();
        }

        private void Launch(Intent intent)
        {
            var activityType = _package.Resolve(intent);
            if (activityType == null)
            {
                _output.Line("no activity of the app takes " + intent);
                return;
            }

            var front = _activities.LastOrDefault();
            var launchMode = _package.LaunchModeOf(activityType);
            var reuse = front != null && front.GetType() == activityType && launchMode == LaunchMode.SingleTop
                ? front
                : null;

            if (reuse != null)
            {
                _output.Line("new intent: " + activityType.FullName + " " + intent);
                _instrumentation.CallActivityOnPause(reuse);
                _instrumentation.CallActivityOnNewIntent(reuse, intent);
                _instrumentation.CallActivityOnResume(reuse);
                return;
            }

            if (front != null)
            {
                _instrumentation.CallActivityOnPause(front);
            }

            _output.Line("start: " + activityType.FullName + " " + intent);
            var activity = (Activity)Activator.CreateInstance(activityType);
            activity.Intent = intent;
            _activities.Add(activity);

            _instrumentation.CallActivityOnCreate(activity, null);
            PageDisplay.Attach(Xamarin.Forms.Application.Current);
            _instrumentation.CallActivityOnStart(activity);
            _instrumentation.CallActivityOnResume(activity);

            if (front != null)
            {
                _instrumentation.CallActivityOnStop(front);
            }
        }

        /// <summary>The app started an activity: if it is one of the app's own, the host starts it, on the main thread.</summary>
        private void OnActivityStarted(object sender, Intent intent)
        {
            if (_package.Resolve(intent) != null)
            {
                new Handler(Looper.MainLooper).Post(() => Launch(intent));
            }
        }

        private void OnActivityFinished(object sender, Activity activity)
        {
            new Handler(Looper.MainLooper).Post(() => Finish(activity));
        }

        /// <summary>A finished activity is taken down; when it was in front, the one below it comes back.</summary>
        private void Finish(Activity activity)
        {
            var index = _activities.IndexOf(activity);
            if (index < 0)
            {
                return;
            }

            var wasFront = index == _activities.Count - 1;
            _activities.RemoveAt(index);
            _output.Line("finish: " + activity.GetType().FullName);
            if (wasFront)
            {
                _instrumentation.CallActivityOnPause(activity);
                var next = _activities.LastOrDefault();
                if (next != null)
                {
                    _instrumentation.CallActivityOnRestart(next);
                    _instrumentation.CallActivityOnStart(next);
                    _instrumentation.CallActivityOnResume(next);
                }

                _instrumentation.CallActivityOnStop(activity);
            }

            _instrumentation.CallActivityOnDestroy(activity);
        }

        private void OnShownPageChanged(object sender, Xamarin.Forms.Page page)
        {
            if (_shownPage != null)
            {
                _shownPage.PropertyChanged -= OnShownPagePropertyChanged;
            }

            _shownPage = page;
            if (page != null)
            {
                page.PropertyChanged += OnShownPagePropertyChanged;
            }

            PrintShownPage();
        }

        private void OnShownPagePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Xamarin.Forms.Page.Title) && sender == _shownPage)
            {
                PrintShownPage();
            }
        }

        /// <summary>Prints the pages in front, outermost first, leaving out the navigation pages that only hold them.</summary>
        private void PrintShownPage()
        {
            var pages = PageDisplay.ShownPages.Where(p => !(p is Xamarin.Forms.NavigationPage)).ToList();
            _output.Line(pages.Count == 0
                ? "page: (none)"
                : "page: " + string.Join(" > ", pages.Select(p => p.GetType().FullName + " \"" + p.Title + "\"")));
        }

        private static Application CreateApplication(Type type)
        {
            var handleConstructor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(IntPtr), typeof(JniHandleOwnership) }, null);
            return handleConstructor != null
                ? (Application)handleConstructor.Invoke(new object[] { IntPtr.Zero, JniHandleOwnership.DoNotTransfer })
                : (Application)Activator.CreateInstance(type);
        }
    }
}
