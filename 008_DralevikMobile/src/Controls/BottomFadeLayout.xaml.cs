/*
 * Hosts a view inside an inner ScrollView and shows the BottomFade element only while content
 * extends below the visible area. Setting ScrollContent moves the view into ScrollView and
 * subscribes to its size changes. The size and scroll handlers each recompute BottomFade's
 * visibility from ScrollView's height, its content height and the scroll offset. The inner
 * ScrollView is exposed through MainScrollView whenever the binding context changes.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Controls
{
    [XamlCompilation( XamlCompilationOptions.Compile)]
    public partial class BottomFadeLayout : Grid
    {
        public static readonly BindableProperty ScrollContentProperty = BindableProperty.Create(nameof(ScrollContent), typeof(View), typeof(BottomFadeLayout));
        /// <summary>
        /// The default is written as 170.0 so that the stored default is a double, matching the
        /// property type.
        /// </summary>
        public static readonly BindableProperty FadeHeightProperty = BindableProperty.Create(nameof(FadeHeight), typeof(double), typeof(BottomFadeLayout), 170.0);
        /// <summary>
        /// OneWayToSource makes a binding on MainScrollView receive the inner ScrollView from this
        /// control rather than supply one.
        /// </summary>
        public static readonly BindableProperty MainScrollViewProperty = BindableProperty.Create(nameof(MainScrollView), typeof(ScrollView), typeof(BottomFadeLayout), defaultBindingMode: BindingMode.OneWayToSource);


        public BottomFadeLayout()
        {
            InitializeComponent();
        }

        public View ScrollContent
        {
            get { return (View)GetValue(ScrollContentProperty); }
            set { SetValue(ScrollContentProperty, value); }
        }

        public double FadeHeight
        {
            get { return (double)GetValue(FadeHeightProperty); }
            set { SetValue(FadeHeightProperty, value); }
        }

        public ScrollView MainScrollView
        {
            get { return (ScrollView)GetValue(MainScrollViewProperty); }
            private set { SetValue(MainScrollViewProperty, value); }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Runs after each binding context change, so a binding made against the new context
            // receives the inner ScrollView.
            MainScrollView = ScrollView;
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == ScrollContentProperty.PropertyName)
            {
                // A null ScrollContent leaves the previous content in place.
                if (ScrollContent != null)
                {
                    ScrollView.Content = ScrollContent;
                    ScrollView.Content.SizeChanged += OnContentSizeChanged;
                }
            }
        }

        private void OnContentSizeChanged(object sender, EventArgs e)
        {
            var scrollContent = sender as View;
            if (scrollContent != null)
            {
                BottomFade.IsVisible = scrollContent.Height > ScrollView.Height;
            }
        }

        private void OnScrollSizeChanged(object sender, EventArgs e)
        {
            BottomFade.IsVisible = ScrollView.ContentSize.Height > ScrollView.Height;
        }

        private void OnScrolled(object sender, ScrolledEventArgs e)
        {
            var visibleHeight = ScrollView.Height + e.ScrollY;
            // The 5-unit margin counts a position just short of the end as the end. With a height
            // of 600, content of 1000 and ScrollY of 395, 995 reaches 995, so the fade hides.
            if (visibleHeight >= ScrollView.ContentSize.Height - 5)
            {
                BottomFade.IsVisible = false;
            }
            else
            {
                BottomFade.IsVisible = ScrollView.ContentSize.Height > ScrollView.Height;
            }
        }
    }
}
