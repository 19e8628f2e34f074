/*
 * Declares tooltips on a BaseContentPage driven by TooltipSettings, anchored to a view or an
 * optional rectangle, each returning a PopupResult task, plus redrawing for a highlighted view.
 */
using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Pages;
using Dralevik.Mobile.Services;
using Xamarin.Forms;

namespace Dralevik.Mobile.Interfaces.Services
{
    public interface ITooltipService
    {
        Task<PopupResult> ShowTooltip<T>(BaseContentPage page, VisualElement parentView, TooltipSettings settings);

        /// <summary>
        /// An optional caller-supplied TaskCompletionSource may be passed; it defaults to null.
        /// </summary>
        Task<PopupResult> ShowTooltip(
            BaseContentPage page,
            VisualElement highlightedView,
            TooltipSettings setting,
            TaskCompletionSource<PopupResult> tcs = null);

        Task<PopupResult> ShowTooltip(
            BaseContentPage page,
            TooltipSettings settings,
            Rectangle? highlightedArea = null,
            TaskCompletionSource<PopupResult> tcs = null);

        void RedrawTooltip(BaseContentPage page, VisualElement highlightedView, TooltipSettings settings);
    }
}
