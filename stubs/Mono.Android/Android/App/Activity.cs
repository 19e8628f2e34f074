// Stand-in for Mono.Android's Android.App activities, application and services. Lifecycle methods
// are called by the host through Instrumentation (as Android's framework does), in order, and the
// base implementations report each step to the Application's registered lifecycle callbacks. An
// activity that finishes is reported to the host (Instrumentation.ActivityFinished), which takes it down.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    public class Application : ContextWrapper
    {
        internal const string DefaultPackageName = "com.dralevik";

        private static Application _current;
        private readonly List<IActivityLifecycleCallbacks> _callbacks = new List<IActivityLifecycleCallbacks>();

        public Application()
        {
            _current = this;
        }

        protected Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            _current = this;
        }

        /// <summary>The process's application; before one is created, a plain one.</summary>
        public static Context Context => _current ?? (_current = new Application());

        public virtual void OnCreate()
        {
        }

        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback)
        {
            lock (_callbacks)
            {
                _callbacks.Add(callback);
            }
        }

        internal static Application Current => (Application)Context;

        internal void Dispatch(Action<IActivityLifecycleCallbacks> call)
        {
            IActivityLifecycleCallbacks[] callbacks;
            lock (_callbacks)
            {
                callbacks = _callbacks.ToArray();
            }

            foreach (var callback in callbacks)
            {
                call(callback);
            }
        }

        public interface IActivityLifecycleCallbacks : IJavaObject
        {
            void OnActivityCreated(Activity activity, Bundle savedInstanceState);

            void OnActivityDestroyed(Activity activity);

            void OnActivityPaused(Activity activity);

            void OnActivityResumed(Activity activity);

            void OnActivitySaveInstanceState(Activity activity, Bundle outState);

            void OnActivityStarted(Activity activity);

            void OnActivityStopped(Activity activity);
        }
    }

    public enum Result
    {
        Canceled = 0,
        Ok = -1,
        FirstUser = 1,
    }

    public class Activity : ContextWrapper
    {
        private Window _window;
        private View _contentView;

        public Activity()
        {
        }

        protected Activity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Intent Intent { get; set; }

        public Application Application => Application.Current;

        public override Context ApplicationContext => Application;

        public Window Window => _window ?? (_window = new Window(this));

        public bool IsFinishing { get; private set; }

        public bool IsDestroyed { get; private set; }

        public View CurrentFocus => Window.DecorView.FindFocus();

        public override Java.Lang.Object GetSystemService(string name) => base.GetSystemService(name);

        /// <summary>
        /// An override that skips the base call goes unnoticed here, and its step is then not
        /// reported to the lifecycle callbacks; Android throws SuperNotCalledException instead.
        /// </summary>
        protected virtual void OnCreate(Bundle savedInstanceState)
        {
            Application.Dispatch(c => c.OnActivityCreated(this, savedInstanceState));
        }

        protected virtual void OnStart()
        {
            Application.Dispatch(c => c.OnActivityStarted(this));
        }

        protected virtual void OnRestart()
        {
        }

        protected virtual void OnResume()
        {
            Application.Dispatch(c => c.OnActivityResumed(this));
        }

        protected virtual void OnPause()
        {
            Application.Dispatch(c => c.OnActivityPaused(this));
        }

        protected virtual void OnStop()
        {
            Application.Dispatch(c => c.OnActivityStopped(this));
        }

        protected virtual void OnDestroy()
        {
            // The flag is set only by this base method, so an override that skips it leaves
            // IsDestroyed false; Android sets it before calling OnDestroy in any case.
            IsDestroyed = true;
            Application.Dispatch(c => c.OnActivityDestroyed(this));
        }

        protected virtual void OnNewIntent(Intent intent)
        {
        }

        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        /// <summary>The activity is done: the host takes it down (and brings back the one below it).</summary>
        public virtual void Finish()
        {
            if (!IsFinishing)
            {
                IsFinishing = true;
                Instrumentation.RecordFinishedActivity(this);
            }
        }

        public virtual void FinishAffinity()
        {
            // Only this activity is finished; Android's FinishAffinity also finishes the
            // activities below it in the task that share its affinity.
            Finish();
        }

        public virtual bool MoveTaskToBack(bool nonRoot)
        {
            // nonRoot is ignored and the result is always true; Android moves the task only when
            // nonRoot is true or this is the task's root activity, and returns false otherwise.
            Instrumentation.MovedToBack(this);
            return true;
        }

        public virtual void SetContentView(int layoutResID)
        {
            SetContentView(Android.Views.LayoutInflater.From(this).Inflate(layoutResID, null));
        }

        public virtual void SetContentView(View view)
        {
            var content = (ViewGroup)Window.DecorView.FindViewById(Android.Resource.Id.Content);
            content.RemoveAllViews();
            content.AddView(view);
            _contentView = view;
        }

        public virtual View FindViewById(int id) => Window.DecorView.FindViewById(id);

        public virtual T FindViewById<T>(int id)
            where T : View
        {
            return (T)FindViewById(id);
        }

        /// <summary>
        /// The action is always posted, even when called on the main thread, where Android's
        /// RunOnUiThread runs it at once.
        /// </summary>
        public void RunOnUiThread(Action action) => new Handler(Looper.MainLooper).Post(action);

        public virtual void StartActivityForResult(Intent intent, int requestCode)
        {
            Instrumentation.RecordStartedActivity(this, intent, requestCode);
        }

        /// <summary>Hands an activity's result back to this activity, on the main thread.</summary>
        internal void DeliverResult(int requestCode, Result resultCode, Intent data)
        {
            new Handler(Looper.MainLooper).Post(() => PerformActivityResult(requestCode, resultCode, data));
        }

        internal void PerformCreate(Bundle bundle) => OnCreate(bundle);

        internal void PerformStart() => OnStart();

        internal void PerformRestart() => OnRestart();

        internal void PerformResume() => OnResume();

        internal void PerformPause() => OnPause();

        internal void PerformStop() => OnStop();

        internal void PerformDestroy() => OnDestroy();

        internal void PerformNewIntent(Intent intent)
        {
            Intent = intent;
            OnNewIntent(intent);
        }

        internal void PerformActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);
    }

    /// <summary>
    /// What Android's framework does to the app's components, for a host to call: each method calls
    /// the component's lifecycle method. Activities the app starts are recorded in StartedActivities;
    /// an activity started for a result gets it from the monitor watching that activity, if any.
    /// </summary>
    public class Instrumentation : Java.Lang.Object
    {
        private static readonly List<Intent> _startedActivities = new List<Intent>();
        private static readonly List<ActivityMonitor> _monitors = new List<ActivityMonitor>();

        public static event EventHandler<Intent> ActivityStarted;

        public static event EventHandler<Activity> TaskMovedToBack;

        /// <summary>Raised when an activity calls Finish; the host then takes it down.</summary>
        public static event EventHandler<Activity> ActivityFinished;

        public static IReadOnlyList<Intent> StartedActivities
        {
            get
            {
                lock (_startedActivities)
                {
                    return _startedActivities.ToArray();
                }
            }
        }

        public void AddMonitor(ActivityMonitor monitor)
        {
            lock (_monitors)
            {
                _monitors.Add(monitor);
            }
        }

        public void RemoveMonitor(ActivityMonitor monitor)
        {
            lock (_monitors)
            {
                _monitors.Remove(monitor);
            }
        }

        public void CallApplicationOnCreate(Application app) => app.OnCreate();

        public void CallActivityOnCreate(Activity activity, Bundle icicle)
        {
            if (activity.Intent == null)
            {
                // An activity with no intent is given a MAIN intent here; Android's
                // Instrumentation leaves the activity's intent as it was set.
                activity.Intent = new Intent(Intent.ActionMain);
            }

            activity.PerformCreate(icicle);
        }

        public void CallActivityOnStart(Activity activity) => activity.PerformStart();

        public void CallActivityOnRestart(Activity activity) => activity.PerformRestart();

        public void CallActivityOnResume(Activity activity) => activity.PerformResume();

        public void CallActivityOnPause(Activity activity) => activity.PerformPause();

        public void CallActivityOnStop(Activity activity) => activity.PerformStop();

        public void CallActivityOnDestroy(Activity activity) => activity.PerformDestroy();

        public void CallActivityOnNewIntent(Activity activity, Intent intent) => activity.PerformNewIntent(intent);

        public void CallActivityOnBackPressed(Activity activity) => activity.OnBackPressed();

        internal static void RecordFinishedActivity(Activity activity) => ActivityFinished?.Invoke(activity, activity);

        internal static void RecordStartedActivity(Context context, Intent intent, int requestCode = -1)
        {
            lock (_startedActivities)
            {
                _startedActivities.Add(intent);
            }

            ActivityStarted?.Invoke(context, intent);

            ActivityMonitor[] monitors;
            lock (_monitors)
            {
                monitors = _monitors.ToArray();
            }

            foreach (var monitor in monitors)
            {
                if (monitor.Matches(intent))
                {
                    monitor.Hits++;
                    var result = monitor.OnStartActivity(intent) ?? (monitor.IsBlocking ? monitor.Result : null);
                    if (result != null && requestCode >= 0 && context is Activity activity)
                    {
                        activity.DeliverResult(requestCode, result.ResultCode, result.ResultData);
                    }

                    break;
                }
            }
        }

        internal static void MovedToBack(Activity activity) => TaskMovedToBack?.Invoke(null, activity);

        public sealed class ActivityResult : Java.Lang.Object
        {
            public ActivityResult(Result resultCode, Intent resultData)
            {
                ResultCode = resultCode;
                ResultData = resultData;
            }

            public Result ResultCode { get; }

            public Intent ResultData { get; }
        }

        /// <summary>Watches for one activity class being started; a blocking monitor answers with its result.</summary>
        public class ActivityMonitor : Java.Lang.Object
        {
            private readonly string _class;

            public ActivityMonitor(string cls, ActivityResult result, bool block)
            {
                _class = cls;
                Result = result;
                IsBlocking = block;
            }

            public ActivityResult Result { get; }

            public bool IsBlocking { get; }

            public int Hits { get; internal set; }

            public virtual ActivityResult OnStartActivity(Intent intent) => null;

            internal bool Matches(Intent intent) => _class == null || intent.Component?.ClassName == _class;
        }
    }

    public abstract class Service : ContextWrapper
    {
        protected Service()
        {
        }

        protected Service(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public bool IsForeground { get; private set; }

        public virtual void OnCreate()
        {
        }

        public virtual void OnDestroy()
        {
        }

        public virtual ComponentName StartForegroundService(Intent service)
        {
            // Nothing is started: the intent's component is returned as given, where Android
            // starts the service and returns its name, or null if none matches.
            return service.Component;
        }

        public void StartForeground(int id, Notification notification)
        {
            IsForeground = true;
            NotificationManager.Instance.Notify(id, notification);
        }

        public void StopForeground(StopForegroundFlags flags)
        {
            // The flags are ignored, so a notification posted by StartForeground stays even with
            // Remove, which on Android takes it away.
            IsForeground = false;
        }
    }

    public enum StopForegroundFlags
    {
        Remove = 1,
        Detach = 2,
    }

    public sealed class KeyguardManager : Java.Lang.Object
    {
        /// <summary>No lock screen is set on this host.</summary>
        public bool IsKeyguardSecure => false;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }

        public string Icon { get; set; }

        public string Theme { get; set; }

        public bool MainLauncher { get; set; }

        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }

        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }

        public Android.Content.PM.LaunchMode LaunchMode { get; set; }

        public bool Exported { get; set; }

        public string TaskAffinity { get; set; }

        public bool AutoRemoveFromRecents { get; set; }

        public Type ParentActivity { get; set; }

        public bool NoHistory { get; set; }

        public bool ExcludeFromRecents { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ApplicationAttribute : Attribute
    {
        public string Label { get; set; }

        public string Icon { get; set; }

        public bool AllowBackup { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ServiceAttribute : Attribute
    {
        public bool Exported { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }

        public string[] Categories { get; set; }

        public string DataScheme { get; set; }

        public string DataMimeType { get; set; }
    }
}
