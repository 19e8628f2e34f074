/*
 * ListView behavior that runs LoadMoreCommand when the last item of the list comes into view, to
 * load the next page. It mirrors the list's BindingContext onto itself so LoadMoreCommand can be
 * bound to the page's view model, and it listens to ItemAppearing until detached. For grouped
 * lists the trigger is the last item of the last group, falling back to the last non-empty group
 * when the final group is empty.
 */
using System.Collections;
using System.Windows.Input;
using Xamarin.Forms;

namespace Dralevik.Mobile.Behaviors
{
    public class InfiniteScrollBehavior : Behavior<ListView>
    {
        public static readonly BindableProperty LoadMoreCommandProperty =
            BindableProperty.Create(
                nameof(LoadMoreCommand),
                typeof(ICommand),
                typeof(InfiniteScrollBehavior),
                default(ICommand));

        public ICommand LoadMoreCommand
        {
            get => (ICommand)GetValue(LoadMoreCommandProperty);
            set => SetValue(LoadMoreCommandProperty, value);
        }

        /// <summary>
        /// Set on attach and used by the handlers to read ItemsSource, the grouping flag and
        /// BindingContext.
        /// </summary>
        public ListView AssociatedObject { get; private set; }

        protected override void OnAttachedTo(ListView listView)
        {
            base.OnAttachedTo(listView);
            AssociatedObject = listView;
            listView.BindingContextChanged += OnListViewBindingContextChanged;
            listView.ItemAppearing += OnItemAppearing;
        }

        void OnListViewBindingContextChanged(object sender,
                                             System.EventArgs e)
        {
            OnBindingContextChanged();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            BindingContext = AssociatedObject.BindingContext;
        }

        protected override void OnDetachingFrom(ListView listView)
        {
            base.OnDetachingFrom(listView);
            listView.BindingContextChanged -= OnListViewBindingContextChanged;
            listView.ItemAppearing -= OnItemAppearing;
        }

        void OnItemAppearing(object sender,
                             ItemVisibilityEventArgs e)
        {
            // An ItemsSource that is not an IList gives null here, and then the command never
            // runs.
            var itemsSource = AssociatedObject.ItemsSource as IList;

            if (AssociatedObject.IsGroupingEnabled)
            {
                if (itemsSource != null && itemsSource.Count > 0)
                {
                    // In grouped mode each group is expected to be an IList of items; for
                    // [[a,b],[c]] the trigger is c.
                    var lastGroup = itemsSource[itemsSource.Count - 1];
                    var lastItemInLastGroup = lastGroup as IList;

                    if (lastItemInLastGroup != null
                        && lastItemInLastGroup.Count > 0
                        && lastItemInLastGroup[lastItemInLastGroup.Count - 1] == e.Item)
                    {
                        if (LoadMoreCommand != null && LoadMoreCommand.CanExecute(null))
                        {
                            LoadMoreCommand.Execute(null);
                        }
                    }
                    else
                    {
                        IList previousGroup = null;
                        // Walks backward from the second-to-last group and stops at the first
                        // non-empty one; for [[a,b],[],[]] it checks index 1, which is empty, then
                        // index 0, and picks [a,b].
                        for (var i = itemsSource.Count - 2; i >= 0 && previousGroup == null; i--)
                        {
                            var group = itemsSource[i] as IList;
                            if (group != null && group.Count > 0)
                            {
                                previousGroup = group;
                            }
                        }

                        // When the last group is empty, the last item of the last non-empty group
                        // counts instead. For [[a,b],[]], the command fires when b appears.
                        if (previousGroup != null
                            && lastItemInLastGroup.Count == 0
                            && previousGroup.Count > 0
                            && previousGroup[previousGroup.Count - 1] == e.Item)
                        {
                            if (LoadMoreCommand != null && LoadMoreCommand.CanExecute(null))
                            {
                                LoadMoreCommand.Execute(null);
                            }
                        }
                    }
                }
            }
            else
            {
                // Items are compared with object ==, which is reference equality, so the appearing
                // item must be the same instance that is stored in ItemsSource.
                if (itemsSource != null && itemsSource.Count > 0 && e.Item == itemsSource[itemsSource.Count - 1])
                {
                    // The command runs only when it is bound and CanExecute(null) returns true;
                    // with a null command, reaching the end of the list does nothing.
                    if (LoadMoreCommand != null && LoadMoreCommand.CanExecute(null))
                    {
                        LoadMoreCommand.Execute(null);
                    }
                }
            }
        }
    }
}
