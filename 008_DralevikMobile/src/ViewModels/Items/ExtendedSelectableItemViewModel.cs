/*
 * Provides selectable list items that carry an editable display text with change notification,
 * plus a generic variant that also holds a model object and an enabled flag.
 */
namespace Dralevik.Mobile.ViewModels.Items
{
    public class ExtendedSelectableItemViewModel : SelectableItemViewModel
    {
        private string _text;

        public int Id { get; set; }

        public string Text
        {
            get => _text;
            set => SetField(ref _text, value);
        }

        public ExtendedSelectableItemViewModel(bool isDefault = false)
        {
            IsDefault = isDefault;
        }
    }

    public class ExtendedSelectableItemViewModel<T> : ExtendedSelectableItemViewModel
    {
        /// <summary>
        /// New generic items start enabled until the flag is cleared.
        /// </summary>
        private bool _isEnabled = true;
        public T Model { get; }

        public bool IsEnabled
        {
            get => _isEnabled;
            set => SetField(ref _isEnabled, value);
        }

        /// <summary>
        /// The base call passes false, and IsDefault is then set here from the argument.
        /// </summary>
        public ExtendedSelectableItemViewModel(T model, bool isDefault = false) : base(false)
        {
            Model = model;
            IsDefault = isDefault;
        }

        /// <summary>
        /// Items built from a model and a text are never marked as default.
        /// </summary>
        public ExtendedSelectableItemViewModel(T model, string text) : base(false)
        {
            Model = model;
            Text = text;
        }
    }
}
