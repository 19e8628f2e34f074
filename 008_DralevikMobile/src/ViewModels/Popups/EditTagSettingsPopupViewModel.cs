/*
 * Backs a popup that shows a list of product settings with a settable button text, and logs the
 * chosen result as a click event before closing.
 */
using System.Collections.Generic;
using Dralevik.Mobile.Enums;
using Xamarin.Forms;
using Dralevik.Mobile.Resources;

namespace Dralevik.Mobile.ViewModels.Popups
{
    public class EditTagSettingsPopupViewModel : BasePopupViewModel<PopupResult>
    {
        private List<ProductSettingViewModel> _settingItems;

        private string _buttonText;

        public List<ProductSettingViewModel> SettingItems
        {
            get => _settingItems;
            set => SetField(ref _settingItems, value);
        }

        public string ButtonText
        {
            get => _buttonText;
            set => SetField(ref _buttonText, value);
        }

        /// <summary>
        /// The result's enum name is sent as the tracked event before the base close runs.
        /// </summary>
        protected override void ClosePopup(PopupResult popupResult)
        {
            TrackClickEvent(popupResult.ToString());
            base.ClosePopup(popupResult);
        }
    }

}
