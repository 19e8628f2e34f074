/*
 * Subclasses supply the scroll and set CanScrollContentToTop. When the tab silently reappears with
 * that flag set, it scrolls through a filter wrapping the handler; otherwise it asks the view
 * model to pop a presented navigation tab.
 */
using System;
using System.Threading.Tasks;
using Dralevik.Mobile.Utils;
using Dralevik.Mobile.ViewModels.Base;

namespace Dralevik.Mobile.Tabs {
  /// <summary>
  /// Provides a base class for tabs that allow scrolling.
  /// </summary>
  public abstract class ScrollableTab : BaseTab {
    private readonly InvocationFilter _scrollContentToTopInvocationFilter;

    /// <summary>
    /// Cleared only by the scroll handler.
    /// </summary>
    protected bool CanScrollContentToTop;

    protected abstract void ScrollContentToTop();

    public ScrollableTab() {
      _scrollContentToTopInvocationFilter = new InvocationFilter(ScrollContentToTopHandlerAsync, 0);
    }

    private ScrollableTabViewModel ViewModel => BindingContext as ScrollableTabViewModel;

    public override void OnSilentAppearing() {
      base.OnSilentAppearing();

      if (CanScrollContentToTop) {
        _scrollContentToTopInvocationFilter.ExecuteOnce();
        return;
      }

      ViewModel.PopIfNavigationTabIsPresented();
    }

    private async Task ScrollContentToTopHandlerAsync() {
      ScrollContentToTop();

      // Keeps the flag set for 500 ms after scrolling, then clears it, so a later silent
      // appearance pops instead of scrolling again.
      await Task.Delay(500);

      CanScrollContentToTop = false;
    }
  }
}
