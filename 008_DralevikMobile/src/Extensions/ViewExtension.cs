/*
 * Helpers for Xamarin.Forms views. Two methods find a view's position by adding offsets up its
 * parent chain, one up to the application root and one up to a chosen ancestor. Both use the same
 * walk and differ only in where it stops. Other helpers copy or set entries in a view's resource
 * dictionary and find the nearest BaseHeaderedTab above an element.
 */
using Xamarin.Forms;
using Dralevik.Mobile.Tabs;

namespace Dralevik.Mobile.Extensions
{
    /// <summary>
    /// Extension methods for easy work with Xamarin Forms view
    /// </summary>
    public static class ViewExtension
    {
        /// <summary>
        /// Returns the absolute coordinates of the object on the form
        /// </summary>
        /// <returns>X and Y</returns>
        public static (double x, double y) GetAbsoluteCoordinates(this VisualElement view)
        {
            // Starts from the view's own layout position plus its translation. Each visual
            // ancestor then adds its position and translation, minus page padding and scroll
            // offsets. For example, a view at X 10 inside a ScrollView at X 0 that is scrolled to
            // ScrollX 40 gives 10 + 0 - 40 = -30.
            double x = view.X + view.TranslationX;
            double y = view.Y + view.TranslationY;

            if (!(view.Parent is Application))
            {
                var parent = view.Parent as VisualElement;
                while (parent != null)
                {
                    x += parent.X;
                    x += parent.TranslationX;

                    y += parent.Y;
                    y += parent.TranslationY;

                    if (parent is Page page)
                    {
                        x -= page.Padding.Left;
                        y -= page.Padding.Top;
                    }

                    if (parent is ScrollView scrollView)
                    {
                        x -= scrollView.ScrollX;
                        y -= scrollView.ScrollY;
                    }

                    // The ancestor placed directly under the Application is the last one added,
                    // and the walk ends there.
                    if (parent.Parent != null && parent.Parent is Application)
                    {
                        parent = null;
                        continue;   
                    }
                    
                    parent = parent.Parent as VisualElement;
                }
            }

            return (x, y);
        }
        
        public static (double x, double y) GetAbsoluteCoordinates(this VisualElement view, VisualElement toParent)
        {
            double x = view.X + view.TranslationX;
            double y = view.Y + view.TranslationY;

            // When the view's parent is toParent itself, no ancestor is added and the view's own
            // offset is returned. Otherwise ancestors are added up to, but not including,
            // toParent. If toParent is not an ancestor, the walk goes on until a parent is not a
            // VisualElement.
            if (view.Parent != toParent)
            {
                var parent = view.Parent as VisualElement;
                while (parent != null)
                {
                    x += parent.X;
                    x += parent.TranslationX;

                    y += parent.Y;
                    y += parent.TranslationY;

                    if (parent is Page page)
                    {
                        x -= page.Padding.Left;
                        y -= page.Padding.Top;
                    }

                    if (parent is ScrollView scrollView)
                    {
                        x -= scrollView.ScrollX;
                        y -= scrollView.ScrollY;
                    }

                    if (parent.Parent != null && parent.Parent == toParent)
                    {
                        parent = null;
                        continue;
                    }

                    parent = parent.Parent as VisualElement;
                }
            }

            return (x, y);
        }
        
        /// <summary>
        /// Add resource by reference from an existing resource
        /// </summary>
        /// <param name="view"></param>
        /// <param name="targetResourceName"></param>
        /// <param name="sourceResourceName"></param>
        public static void AddDynamicResourceForVisualElement(this VisualElement view, string targetResourceName, string sourceResourceName)
        {
            // Copies the value stored under sourceResourceName into targetResourceName of the same
            // view's dictionary. It throws InvalidOperationException when the source key is
            // absent.
            if (!view.Resources.TryGetValue(sourceResourceName, out var value))
                throw new System.InvalidOperationException($"key {sourceResourceName} not found in the resource dictionary");

            view.Resources[targetResourceName] = value;
        }

        /// <summary>
        /// Add resource with new value
        /// </summary>
        /// <param name="view"></param>
        /// <param name="targetResourceName"></param>
        /// <param name="value"></param>
        public static void AddDynamicResourceForVisualElement<T>(this VisualElement view, string targetResourceName, T value)
        {
            view.Resources[targetResourceName] = value;
        }

        /// <summary>
        /// Getting parent tab (Home or Notification)
        /// </summary>
        /// <param name="element">Current element</param>
        /// <returns>Tab</returns>
        public static BaseHeaderedTab GetParentTab(this VisualElement element)
        {
            // The search starts at the element's parent, so the element itself is never returned.
            // It yields null for a null element or when no BaseHeaderedTab ancestor exists.
            if (element != null)
            {
                for (var parentElement = element.Parent; parentElement != null; parentElement = parentElement.Parent)
                {
                    if (parentElement is BaseHeaderedTab tab)
                    {
                        return tab;
                    }
                }
            }

            return null;
        }
    }
}
