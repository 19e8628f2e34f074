/*
 * Wraps a XAML-built tag layout on a PancakeView, lets callers switch image loading on or off for
 * both of its images at once, and sets the image row height to 200 when the small-view flag
 * becomes true.
 */
using Dralevik.Mobile.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Runtime.CompilerServices;

namespace Dralevik.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TagView : PancakeView
    {
        public bool IsSmallView
        {
            get => (bool)GetValue(IsSmallViewProperty);
            set => SetValue(IsSmallViewProperty, value);
        }

        public TagView()
        {
            InitializeComponent();
        }

        public void SetImageLoadingEnabled(bool enabled)
        {
            TagImage.SetImageLoadingEnabled(enabled);
            BrandCacheImage.SetImageLoadingEnabled(enabled);
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // Only a change to true acts here; setting IsSmallView back to false leaves the row
            // height at 200.
            if (propertyName == IsSmallViewProperty.PropertyName && IsSmallView)
            {
                ImageRow.Height = 200;
            }
        }
    }
}
