/*
 * Selectable item holding a value of type T; it always passes false to the base constructor.
 */
namespace Dralevik.Mobile.ViewModels.Items.Selectable
{
    public class SelectableDataViewModel<T> : ExtendedSelectableItemViewModel
    {
        public T Data { get; set; }

        public SelectableDataViewModel() : base(false) { }
    }
}
