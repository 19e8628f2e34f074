// Stand-in for the part of Xamarin.Forms.Platform.Android that shows the loaded Application's pages
// (written for the launcher): it follows the pages in front -- the top modal page or the main page,
// then down through each container's current page (navigation stack, tab, flyout detail) -- lays the
// front root out at the screen's size, sends Disappearing to the pages that leave the front and
// Appearing to those that come to it, as the Android platform does, and tells the host which page
// is shown. As Android's platform does, it creates the renderers of the pages it shows and of the
// elements added to them (with the activity's context), which makes them platform-enabled, and shows
// their alerts and action sheets as dialogs that stay open until one of their buttons is chosen.
// All of it runs on the main thread.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    public static class PageDisplay
    {
        private static readonly List<Page> _shownChain = new List<Page>();
        private static readonly List<PlatformAlert> _openAlerts = new List<PlatformAlert>();
        private static readonly object _alertSubscriber = new object();

        private static Application _application;
        private static bool _updating;
        private static bool _dirty;

        /// <summary>Raised on the main thread when the innermost page shown changes (null: none).</summary>
        public static event EventHandler<Page> ShownPageChanged;

        /// <summary>The innermost page shown: the current page of the front page's containers.</summary>
        public static Page ShownPage { get; private set; }

        /// <summary>The pages in front, outermost first: the top modal or main page, then each container's current page.</summary>
        public static IReadOnlyList<Page> ShownPages => _shownChain.ToArray();

        /// <summary>Raised on the main thread when a shown page's alert or action sheet opens.</summary>
        public static event EventHandler<PlatformAlert> AlertShown;

        /// <summary>Raised on the main thread when an element's renderer can't be created or set up in this host; the page goes on without it.</summary>
        public static event EventHandler<RendererFailedEventArgs> RendererFailed;

        /// <summary>The alerts and action sheets open now, oldest first.</summary>
        public static IReadOnlyList<PlatformAlert> OpenAlerts
        {
            get
            {
                lock (_openAlerts)
                {
                    return _openAlerts.ToArray();
                }
            }
        }

        /// <summary>Follows the application's pages from now on; attaching the same one again does nothing.</summary>
        public static void Attach(Application application)
        {
            if (application == null || application == _application)
            {
                return;
            }

            if (_application != null)
            {
                _application.PropertyChanged -= OnApplicationPropertyChanged;
                _application.ModalPushed -= OnModalChanged;
                _application.ModalPopped -= OnModalChanged;
                _application.DescendantAdded -= OnDescendantAdded;
            }
            else
            {
                MessagingCenter.Subscribe<Page, AlertArguments>(_alertSubscriber, Page.AlertSignalName, OnAlertRequested);
                MessagingCenter.Subscribe<Page, ActionSheetArguments>(_alertSubscriber, Page.ActionSheetSignalName, OnActionSheetRequested);
            }

            _application = application;
            application.PropertyChanged += OnApplicationPropertyChanged;
            application.ModalPushed += OnModalChanged;
            application.ModalPopped += OnModalChanged;
            application.DescendantAdded += OnDescendantAdded;
            Update();
        }

        private static void OnApplicationPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Application.MainPage))
            {
                Update();
            }
        }

        private static void OnModalChanged(object sender, EventArgs e) => Update();

        /// <summary>An element added under one that has its renderer gets its own, as the parent renderer's packager does.</summary>
        private static void OnDescendantAdded(object sender, ElementEventArgs e)
        {
            if (Device.IsInvokeRequired)
            {
                Device.BeginInvokeOnMainThread(() => OnDescendantAdded(sender, e));
                return;
            }

            if (e.Element.Parent is VisualElement parent && Platform.GetRenderer(parent) != null)
            {
                CreateRenderers(e.Element);
            }
        }

        /// <summary>Creates the renderers of the element and of the elements under it that have none yet.</summary>
        private static void CreateRenderers(Element element)
        {
            if (element is VisualElement visualElement && Platform.GetRenderer(visualElement) == null)
            {
                try
                {
                    Platform.SetRenderer(visualElement, Platform.CreateRendererWithContext(visualElement, Forms.Context));
                }
                catch (Exception ex)
                {
                    RendererFailed?.Invoke(null, new RendererFailedEventArgs(visualElement, ex));
                }
            }

            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
            {
                CreateRenderers(child);
            }
        }

        private static void OnAlertRequested(Page sender, AlertArguments arguments)
        {
            var buttons = new[] { arguments.Accept, arguments.Cancel }.Where(b => b != null).ToArray();
            Show(sender, new PlatformAlert(arguments.Title, arguments.Message, buttons, button => arguments.SetResult(button == arguments.Accept && arguments.Accept != null)));
        }

        private static void OnActionSheetRequested(Page sender, ActionSheetArguments arguments)
        {
            var buttons = (arguments.Buttons ?? Enumerable.Empty<string>()).Concat(new[] { arguments.Destruction, arguments.Cancel }).Where(b => b != null).ToArray();
            Show(sender, new PlatformAlert(arguments.Title, null, buttons, arguments.SetResult));
        }

        /// <summary>A page's dialog shows when the page is one this platform shows (it has its renderer).</summary>
        private static void Show(Page sender, PlatformAlert alert)
        {
            if (Platform.GetRenderer(sender) == null)
            {
                return;
            }

            lock (_openAlerts)
            {
                _openAlerts.Add(alert);
            }

            alert.Closed += (s, e) =>
            {
                lock (_openAlerts)
                {
                    _openAlerts.Remove(alert);
                }
            };
            AlertShown?.Invoke(null, alert);
        }

        private static void OnPagePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(NavigationPage.CurrentPage) || e.PropertyName == nameof(FlyoutPage.Detail))
            {
                Update();
            }
        }

        private static void Update()
        {
            if (Device.IsInvokeRequired)
            {
                Device.BeginInvokeOnMainThread(Update);
                return;
            }

            // A page's Appearing may navigate again; that change is taken up once this one is done.
            if (_updating)
            {
                _dirty = true;
                return;
            }

            _updating = true;
            try
            {
                do
                {
                    _dirty = false;
                    ShowFront();
                }
                while (_dirty);
            }
            finally
            {
                _updating = false;
            }
        }

        private static void ShowFront()
        {
            var chain = FrontChain();
            var leaving = _shownChain.Where(p => !chain.Contains(p)).Reverse().ToList();
            var coming = chain.Where(p => !_shownChain.Contains(p)).ToList();

            _shownChain.Clear();
            _shownChain.AddRange(chain);

            if (chain.Count > 0)
            {
                CreateRenderers(_application.MainPage);
                CreateRenderers(chain[0]);
            }

            foreach (var page in leaving)
            {
                page.PropertyChanged -= OnPagePropertyChanged;
                page.SendDisappearing();
            }

            if (chain.Count > 0 && coming.Contains(chain[0]) && Device.Info != null)
            {
                var size = Device.Info.ScaledScreenSize;
                chain[0].Layout(new Rectangle(0, 0, size.Width, size.Height));
            }

            foreach (var page in coming)
            {
                page.PropertyChanged += OnPagePropertyChanged;
                page.SendAppearing();
            }

            var shown = chain.LastOrDefault();
            if (shown != ShownPage)
            {
                ShownPage = shown;
                ShownPageChanged?.Invoke(null, shown);
            }
        }

        /// <summary>The pages in front, outermost first.</summary>
        private static List<Page> FrontChain()
        {
            var chain = new List<Page>();
            var mainPage = _application?.MainPage;
            var page = mainPage?.Navigation.ModalStack.LastOrDefault() ?? mainPage;
            while (page != null && !chain.Contains(page))
            {
                chain.Add(page);
                if (page is FlyoutPage flyoutPage)
                {
                    page = flyoutPage.Detail;
                }
                else if (page is IPageContainer<Page> container)
                {
                    page = container.CurrentPage;
                }
                else
                {
                    page = null;
                }
            }

            return chain;
        }
    }

    /// <summary>An alert or action sheet as Android's dialog shows it: title, message and buttons; it stays open until a button is chosen.</summary>
    public sealed class PlatformAlert
    {
        private readonly Action<string> _onChosen;

        internal PlatformAlert(string title, string message, IReadOnlyList<string> buttons, Action<string> onChosen)
        {
            Title = title;
            Message = message;
            Buttons = buttons;
            _onChosen = onChosen;
        }

        internal event EventHandler Closed;

        public string Title { get; }

        public string Message { get; }

        public IReadOnlyList<string> Buttons { get; }

        public bool IsOpen { get; private set; } = true;

        /// <summary>A tap on the button: the dialog closes and the page's call gets the answer, on the main thread.</summary>
        public void Choose(string button)
        {
            if (!Buttons.Contains(button))
            {
                throw new ArgumentException("The dialog has no button \"" + button + "\".", nameof(button));
            }

            Device.BeginInvokeOnMainThread(() =>
            {
                if (IsOpen)
                {
                    IsOpen = false;
                    Closed?.Invoke(this, EventArgs.Empty);
                    _onChosen(button);
                }
            });
        }
    }

    public sealed class RendererFailedEventArgs : EventArgs
    {
        internal RendererFailedEventArgs(VisualElement element, Exception exception)
        {
            Element = element;
            Exception = exception;
        }

        public VisualElement Element { get; }

        public Exception Exception { get; }
    }
}
