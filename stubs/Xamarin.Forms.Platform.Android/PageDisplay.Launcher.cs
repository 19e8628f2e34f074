// Stand-in for the part of Xamarin.Forms.Platform.Android that shows the loaded Application's pages
// (written for the launcher): it follows the pages in front -- the top modal page or the main page,
// then down through each container's current page (navigation stack, tab, flyout detail) -- lays the
// front root out at the screen's size, sends Disappearing to the pages that leave the front and
// Appearing to those that come to it, as the Android platform does, and tells the host which page
// is shown. All of it runs on the main thread.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Xamarin.Forms.Platform.Android
{
    public static class PageDisplay
    {
        private static readonly List<Page> _shownChain = new List<Page>();

        private static Application _application;
        private static bool _updating;
        private static bool _dirty;

        /// <summary>Raised on the main thread when the innermost page shown changes (null: none).</summary>
        public static event EventHandler<Page> ShownPageChanged;

        /// <summary>The innermost page shown: the current page of the front page's containers.</summary>
        public static Page ShownPage { get; private set; }

        /// <summary>The pages in front, outermost first: the top modal or main page, then each container's current page.</summary>
        public static IReadOnlyList<Page> ShownPages => _shownChain.ToArray();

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
            }

            _application = application;
            application.PropertyChanged += OnApplicationPropertyChanged;
            application.ModalPushed += OnModalChanged;
            application.ModalPopped += OnModalChanged;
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
}
