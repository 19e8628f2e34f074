/*
 * Shows tooltip overlays that highlight an area of a page. The generic entry point searches a
 * view's descendants for controls of one type, picks the top-left one and passes it on. The view
 * overload turns that control into a rectangle built from its coordinates and size. The rectangle
 * overload adjusts for Android and adds a TooltipOverlayView to the page on the main thread. When
 * an overlay is shown, the returned task belongs to the TaskCompletionSource handed to that
 * overlay, and RedrawTooltip reuses that source.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Controls;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Pages;
using Xamarin.Forms;
using Rectangle = Xamarin.Forms.Rectangle;

namespace Dralevik.Mobile.Services
{
    public class TooltipService : ITooltipService
    {
        /// <summary>
        /// Both are resolved from the container on every access, not cached.
        /// </summary>
        private ILocationFinder LocationFinder => DependencyService.Container.Resolve<ILocationFinder>();
        private IDeviceInfoService DeviceInfoService => DependencyService.Container.Resolve<IDeviceInfoService>();

        public async Task<PopupResult> ShowTooltip<T>(BaseContentPage page, VisualElement parentView, TooltipSettings settings)
        {
            List<T> controls = GetAllChildrensOfType<T>(parentView);
            PointF mostLeftTopCoordinates = new PointF(float.MaxValue, float.MaxValue);
            T mostLeftTopControl = default;
            bool hasLeftTopControl = false;
            PointF parentViewCoordinates = LocationFinder.GetCoordinates(parentView);
            
            foreach (T control in controls)
            {
                PointF controlCoordinates = LocationFinder.GetCoordinates(control as VisualElement);
                // A control replaces the best so far only if it is at or left of it and at or
                // above it. So with (10, 50) found first, (20, 30) is skipped, and ties go to the
                // later control.
                if (controlCoordinates.X <= mostLeftTopCoordinates.X && controlCoordinates.Y <= mostLeftTopCoordinates.Y)
                {
                    // Controls lying above or left of the parent's own origin are ignored.
                    if (parentViewCoordinates.X <= controlCoordinates.X && parentViewCoordinates.Y <= controlCoordinates.Y)
                    {
                        hasLeftTopControl = true;
                        mostLeftTopControl = control;
                        mostLeftTopCoordinates = controlCoordinates;
                    }
                }
            }

            if (hasLeftTopControl)
            {
                PopupResult popupResult =
                    await ShowTooltip(page, mostLeftTopControl as VisualElement, settings);
                return popupResult;
            }

            // No control qualified, so nothing is shown.
            return PopupResult.None;
        }
       
        public Task<PopupResult> ShowTooltip(
            BaseContentPage page,
            VisualElement highlightedView, 
            TooltipSettings settings,
            TaskCompletionSource<PopupResult> tcs = null)
        {
            if (highlightedView != null)
            {
                PointF highlightedViewCoordinates = DeviceInfoService.IsExtension() 
                    ? LocationFinder.GetExtensionCoordinates(highlightedView) 
                    : LocationFinder.GetCoordinates(highlightedView);
                
                // Empty coordinates, which include a view at exactly 0, 0, close the tooltip at
                // once without adding an overlay.
                if (highlightedViewCoordinates == PointF.Empty)
                {
                    return Task.FromResult(PopupResult.AutoClose);
                }
                
                Rectangle? highlightedRect = new Rectangle(
                    highlightedViewCoordinates.X,
                    highlightedViewCoordinates.Y,
                    highlightedView.Width,
                    highlightedView.Height);

                return ShowTooltip(page, settings, highlightedRect, tcs);
            }

            return Task.FromResult(PopupResult.AutoClose);
        }
        
        public Task<PopupResult> ShowTooltip(
            BaseContentPage currentPage, 
            TooltipSettings settings, 
            Rectangle? highlightedArea = null,
            TaskCompletionSource<PopupResult> tcs = null)
        {
            // A fresh source is made for a first showing; RedrawTooltip passes the old one in.
            if (tcs is null)
            {
                tcs = new TaskCompletionSource<PopupResult>();
            }
            
            // In the extension, the overlay gets its final constructor flag set to true and skips
            // the Android offset below.
            if (DeviceInfoService.IsExtension())
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    TooltipOverlayView overlay = new TooltipOverlayView(settings, tcs, highlightedArea, true);
                    currentPage.AddView(overlay, true, true);
                });

                return tcs.Task;
            }
            
            // Due to ScrollView on a popup page changes the elements' coordinates by itself.
            if (Device.RuntimePlatform == Device.Android && highlightedArea.HasValue)
            {
                PointF coordinates = LocationFinder.GetCoordinates(currentPage);
                highlightedArea = new Rectangle(
                    highlightedArea.Value.X,
                    highlightedArea.Value.Y - coordinates.Y,
                    highlightedArea.Value.Width,
                    highlightedArea.Value.Height);
            }

            // Adding the view is queued on the main thread, so this method returns before the
            // overlay exists; callers wait on tcs instead.
            Device.BeginInvokeOnMainThread(() =>
            {
                TooltipOverlayView overlay = new TooltipOverlayView(settings, tcs, highlightedArea, false);
                currentPage.AddView(overlay, true, true);
            });

            return tcs.Task;
        }

        public void RedrawTooltip(BaseContentPage page, VisualElement highlightedView, TooltipSettings settings)
        {
            // Assumes the page content is a Grid, since the cast throws otherwise. Only the first
            // overlay found is redrawn.
            TooltipOverlayView overlay = ((Grid)page.Content).Children.FirstOrDefault(child => child is TooltipOverlayView) as TooltipOverlayView;

            if (overlay != null)
            {
                // Keeping this source means code already awaiting the first tooltip receives the
                // result of the redrawn one.
                TaskCompletionSource<PopupResult> tcs = overlay.TooltipCompletionSource;
                
                overlay.RemoveTooltip();

                // The returned task is discarded here; the original caller keeps waiting on tcs.
                ShowTooltip(page, highlightedView, settings, tcs);
            }
        }

        private List<T> GetAllChildrensOfType<T>(Element parent)
        {
            List<T> result = new List<T>();
            // Views implementing ICustomChildren supply their own child list in place of
            // LogicalChildren.
            IReadOnlyCollection<Element> children = parent is ICustomChildren customChildren
                ? customChildren.GetCustomChildren()
                : parent.LogicalChildren;

            if (children.Any())
            {
                // Matches at this level are added before any deeper ones. This sets the order that
                // ShowTooltip<T> walks, and so decides its tie-breaking.
                result.AddRange(children.OfType<T>());

                foreach (Element child in children)
                {
                    result.AddRange(GetAllChildrensOfType<T>(child));
                }
            }

            return result;
        }
    }
}
