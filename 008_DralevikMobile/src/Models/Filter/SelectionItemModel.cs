/*
 * Bindable selectable item whose Selected and IsEnabled values notify bindings through SetField.
 * ToggleSelectionCommand flips Selected and then raises OnItemSelected with the new value, which
 * lets a containing group such as GroupedSelectionItemModel enforce its rules.
 */
using Dralevik.Mobile.ViewModels.Base;
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace Dralevik.Mobile.Models.Filter
{
    public class SelectionItemModel : ExtendedBindableObject
    {
        private bool _isEnabled = true;
        private bool _selected;
        private ICommand _toggleSelectionCommand;

        public int? Id { get; set; }

        public string Name { get; }

        public string Key { get; set; }
        public string Icon { get; }

        public bool IsWarning { get; }

        public bool Selected
        {
            get => _selected;
            set => SetField(ref _selected, value);
        }

        public bool IsEnabled
        {
            get => _isEnabled;
            set => SetField(ref _isEnabled, value);
        }

        /// <summary>
        /// The command is created on first access and then cached.
        /// </summary>
        public ICommand ToggleSelectionCommand => _toggleSelectionCommand ?? (_toggleSelectionCommand = new Command(OnToggleSelectionCommand));

        public SelectionItemModel(string name, string key = null, string iconPath = null, bool isWarning = false)
        {
            Name = name;
            Key = key;
            Icon = iconPath;
            IsWarning = isWarning;
        }

        /// <summary>
        /// This overload sets IsEnabled but leaves IsWarning false; the first overload leaves
        /// IsEnabled at its default of true.
        /// </summary>
        public SelectionItemModel(string name, bool isEnabled, string iconPath = null, string key = null)
        {
            Name = name;
            Key = key;
            Icon = iconPath;
            IsEnabled = isEnabled;
        }

        /// <summary>
        /// Chains to the name-only constructor, so Key and Icon stay null and IsWarning stays
        /// false.
        /// </summary>
        public SelectionItemModel(int id, string name) : this(name)
        {
            Id = id;
        }

        public event EventHandler<bool> OnItemSelected;

        private void OnToggleSelectionCommand()
        {
            // Selected changes before the event is raised, so handlers see the new state and can
            // override it.
            Selected = !Selected;

            RaiseOnItemSelected(Selected);
        }

        protected virtual void RaiseOnItemSelected(bool value)
        {
            OnItemSelected?.Invoke(this, value);
        }

        /// <summary>
        /// Shallow copy: every field, including the selection state and any handlers attached to
        /// OnItemSelected, is copied as it stands.
        /// </summary>
        public SelectionItemModel Clone() => (SelectionItemModel)MemberwiseClone();
    }
}
