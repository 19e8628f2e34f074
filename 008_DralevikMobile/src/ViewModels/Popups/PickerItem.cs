/*
 * Wraps one value for a picker list, together with the text shown for it and a selection flag that
 * raises change notification through SetField.
 */
using Dralevik.Mobile.ViewModels.Base;

namespace Dralevik.Mobile.ViewModels.Popups
{
    public class PickerItem<T> : ExtendedBindableObject
    {
        private bool _isSelected;

        public T Value { get; set; }

        public string VisualValue { get; set; }

        public bool IsSelected
        {
            get => _isSelected;
            set => SetField(ref _isSelected, value);
        }

        public PickerItem()
        {
        }

        /// <summary>
        /// The display text defaults to value.ToString().
        /// </summary>
        public PickerItem(T value) : this(value, value.ToString())
        {
        }

        public PickerItem(T value, string name)
        {
            VisualValue = name;
            Value = value;
        }
    }
}
