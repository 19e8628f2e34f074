/*
 * Hosts the Xamarin.Forms application. The constructor loads XAML, resource values and platform
 * options. The lifecycle overrides drive a lifecycle handler and a schedule service, both resolved
 * from the dependency container. OnStart starts both services, launches a background report of any
 * crash or unhandled error from the previous session, then runs an optional caller-supplied
 * action. Sleep and resume toggle IsAppRun and the schedule's IsRunning together and log analytics
 * events.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using Dralevik.Mobile.Exceptions;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces.Handlers;
using Dralevik.Mobile.Interfaces.Platform;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Services;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using AppCompatApplication=Xamarin.Forms.PlatformConfiguration.AndroidSpecific.AppCompat.Application;

[assembly: XamlCompilation(XamlCompilationOptions.Compile)]

namespace Dralevik.Mobile
{
    public partial class App : Xamarin.Forms.Application
    {
        /// <summary>
        /// True from OnStart or OnCustomResume until OnSleep; only this class can set it.
        /// </summary>
        public static bool IsAppRun { get; private set; }
        public static bool IsLoading { get; set; } = true;
        public static bool IsAppAnimationShown { get; set; }

        private ILifecycleHandler _lifecycleHandler;
        private IScheduleService _scheduleService;
        /// <summary>
        /// Null when the parameterless constructor is used, in which case OnStart skips it.
        /// </summary>
        private readonly Action _afterStartAction;

        public App()
        {
            InitializeComponent();
            InitializeResources();

            // Android pages get no Disappearing event when the app pauses, and iOS control updates
            // are handled on the main thread.
            AppCompatApplication.SendDisappearingEventOnPause(Current.On<Xamarin.Forms.PlatformConfiguration.Android>(), false);
            Current.On<Xamarin.Forms.PlatformConfiguration.iOS>().SetHandleControlUpdatesOnMainThread(true);
        }

        public App(Action afterStartAction) : this()
        {
            _afterStartAction = afterStartAction;
        }

        /// <summary>
        /// Builds a fresh list holding one instance of each of twelve calendar types on every call.
        /// </summary>
        public static List<Calendar> IncludeThaiLocale()
        {
            return new List<Calendar>
            {
                new ChineseLunisolarCalendar(),
                new HebrewCalendar(),
                new HijriCalendar(),
                new JapaneseCalendar(),
                new JapaneseLunisolarCalendar(),
                new KoreanCalendar(),
                new KoreanLunisolarCalendar(),
                new PersianCalendar(),
                new TaiwanCalendar(),
                new TaiwanLunisolarCalendar(),
                new ThaiBuddhistCalendar(),
                new UmAlQuraCalendar()
            };
        }

        protected override void OnStart()
        {
            IsAppRun = true;

            Services.DependencyService.Container.Resolve<StartPageInitializer>().Initialize();
            Services.DependencyService.Container.Resolve<ImageCacheService>().Initialize();

            _lifecycleHandler = Services.DependencyService.Container.Resolve<ILifecycleHandler>();
            _lifecycleHandler.OnStart();

            _scheduleService = Services.DependencyService.Container.Resolve<IScheduleService>();
            _scheduleService.IsRunning = true;

            // Not awaited: the crash check runs on the thread pool, and OnStart carries on without
            // waiting for it.
            Task.Run(CheckAndSendUnhandledCrashReportProvider);

            _afterStartAction?.Invoke();
        }

        private async Task CheckAndSendUnhandledCrashReportProvider()
        {
            var didAppCrash = await Crashes.HasCrashedInLastSessionAsync();

            var stateProvider = Services.DependencyService.Container.Resolve<IUnhandledCrashReportProvider>();
            var errorDetails = stateProvider.NotHandledSessionErrorDetails();

            // Either signal is enough: if AppCenter reports no crash but the provider holds
            // details, a report is still sent; if neither is present, nothing is sent and nothing
            // is cleared.
            if (didAppCrash || errorDetails != null)
            {
                var hasMemoryWarning = await Crashes.HasReceivedMemoryWarningInLastSessionAsync();
                
                // When only the crash flag is set, errorDetails is null, so the name, reason and
                // stack trace passed on are null.
                var jsonDetails = new Dictionary<string, string>
                {
                    {"ExceptionName", errorDetails?.ExceptionName},
                    {"Did App Crush", didAppCrash.ToString()},
                    {"Had Memory Warning", hasMemoryWarning.ToString()},
                    {"Reason", errorDetails?.Reason}
                };
                var jsonReason = JsonConvert.SerializeObject(jsonDetails);

                var previousSessionException = new PreviousSessionException(jsonReason,
                    errorDetails?.Stacktrace);

                AnalyticsService.TrackException(previousSessionException, errorDetails?.ExceptionName);

                // Cleared only after tracking, so stored details are kept until a report has been
                // attempted.
                stateProvider.Clear();
            }
        }

        protected override void OnResume()
        {
            // Resume work goes through DeviceExtensions.OnPlatform, with OnCustomResume as its
            // first action and null as its second.
            DeviceExtensions.OnPlatform(OnCustomResume, null);
        }

        protected override void OnSleep()
        {
            IsAppRun = false;
            // Uses fields assigned in OnStart, so OnStart must have run first.
            _scheduleService.IsRunning = false;

            _lifecycleHandler.OnPause();
            AnalyticsService.Instance.LogEvent($"application_on_sleep");
        }

        /// <summary>
        /// Called after InitializeComponent, so the NavigationBarHeight set here replaces any value
        /// of that key loaded from XAML.
        /// </summary>
        void InitializeResources()
        {
            ResourcesHelper.SetKarmaMode();
            Xamarin.Forms.Application.Current.Resources["NavigationBarHeight"] = 60;
        }

        public void OnCustomResume()
        {
            IsAppRun = true;
            _lifecycleHandler.OnResume();
            _scheduleService.IsRunning = true;

            AnalyticsService.Instance.LogEvent($"application_on_resume");
        }
    }
}
