/*
 * Bindable menu entry that pairs a display name and a MenuItem value with an icon and an enabled
 * flag.
 */
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.ViewModels.Base;

namespace Dralevik.Mobile.ViewModels.Items.Menu
{
    public class MenuItemModel : ExtendedBindableObject
    {
        #region Private Fields

        /// <summary>
        /// Entries stay enabled unless the constructor or a later assignment turns them off.
        /// </summary>
        private bool _isEnabled = true;

        private string _icon;

        #endregion

        #region Public Properties

        public string Name { get; }

        public MenuItem MenuItem { get; }

        public string Icon
        {
            get => _icon;
            set
            {
                // Null assignments are ignored. A null icon passed to the constructor therefore
                // leaves Icon null, and a later null never clears an existing icon.
                if(value is null) { return; }

                SetField(ref _icon, value);
            }
        }

        public bool IsEnabled
        {
            get => _isEnabled;
            set => SetField(ref _isEnabled, value);
        }
        
        #endregion

        #region Constructors

        public MenuItemModel(string icon, string name, MenuItem menuItem, bool isEnabled = true)
        {
            Icon = icon;
            Name = name;
            MenuItem = menuItem;
            IsEnabled = isEnabled;
        }

        #endregion
    }
}
