using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;

namespace Dralevik.Mobile.Pages
{
    /// <summary>
    /// The in-app browser: a store's site with the title bar on top and back, forward, save and buy
    /// at the bottom. The platform renderer of the browser control does the loading.
    /// </summary>
    [ScreenName("in_app_browser")]
    public partial class WebBrowserPage
    {
        public WebBrowserPage() : base(RuntimeContext.Application, SaveAreaType.AllSides)
        {
            InitializeComponent();
        }
    }
}
