using Dralevik.Mobile.Attributes;
using Xamarin.Forms;

namespace Dralevik.Mobile.Tabs
{
    /// <summary>
    /// The "how to" videos, pushed from the get started section of the home and stores tabs.
    /// </summary>
    [ScreenName("get_started_videos")]
    public partial class GetStartedTab : BaseTab
    {
        public GetStartedTab()
        {
            InitializeComponent();

            VideosCollection.Footer = new BoxView
            {
                HeightRequest = BottomSpacing,
                BackgroundColor = Color.Transparent
            };
        }
    }
}
