/*
 * Keeps thin separator boxes between the children of a StackLayout. On attach and after every add
 * or remove of a non-separator child, UpdateSeparators removes all existing separators and inserts
 * a new one before each child except the first, so n items get n − 1 lines. _isUpdating makes the
 * handler ignore the add and remove events that the rebuild raises itself.
 */
using System.Linq;
using Dralevik.Mobile.Helpers;
using Xamarin.Forms;

namespace Dralevik.Mobile.Behaviors
{
    /// <summary>
    /// Puts a one-unit line in the separator colour between the items of a stack layout, and
    /// keeps the lines in place as items are added or removed.
    /// </summary>
    public class StackLayoutSeparatorBehavior : BehaviorBase<StackLayout>
    {
        private bool _isUpdating;

        protected override void OnAttachedTo(StackLayout bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.ChildAdded += OnChildrenChanged;
            bindable.ChildRemoved += OnChildrenChanged;
            UpdateSeparators(bindable);
        }

        protected override void OnDetachingFrom(StackLayout bindable)
        {
            bindable.ChildAdded -= OnChildrenChanged;
            bindable.ChildRemoved -= OnChildrenChanged;
            base.OnDetachingFrom(bindable);
        }

        private void OnChildrenChanged(object sender, ElementEventArgs e)
        {
            if (!_isUpdating && !(e.Element is Separator))
            {
                // The rebuild is queued to the main thread instead of running inside the child add
                // or remove notification.
                Device.BeginInvokeOnMainThread(() => UpdateSeparators((StackLayout)sender));
            }
        }

        private void UpdateSeparators(StackLayout layout)
        {
            _isUpdating = true;
            try
            {
                foreach (var separator in layout.Children.OfType<Separator>().ToList())
                {
                    layout.Children.Remove(separator);
                }

                var items = layout.Children.ToList();
                // Inserting before each item from the last down to index 1 gives A, |, B, |, C for
                // items A, B, C; IndexOf finds each item's current place after the earlier
                // insertions.
                for (var i = items.Count - 1; i > 0; i--)
                {
                    layout.Children.Insert(layout.Children.IndexOf(items[i]), new Separator(layout.Orientation));
                }
            }
            finally
            {
                _isUpdating = false;
            }
        }

        private class Separator : BoxView
        {
            public Separator(StackOrientation orientation)
            {
                if (orientation == StackOrientation.Vertical)
                {
                    HeightRequest = 1;
                    HorizontalOptions = LayoutOptions.FillAndExpand;
                }
                else
                {
                    WidthRequest = 1;
                    VerticalOptions = LayoutOptions.FillAndExpand;
                }

                InputTransparent = true;
                // A dynamic resource, so the line's colour follows later changes to that resource.
                SetDynamicResource(ColorProperty, ResourcesHelper.DynamicSeparatorColor);
            }
        }
    }
}
