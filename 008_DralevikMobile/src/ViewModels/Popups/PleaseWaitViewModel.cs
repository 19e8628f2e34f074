/*
 * Waiting overlay model with a busy flag and an indicator-visibility flag. Busy starts true, so
 * the model begins busy while the indicator starts hidden.
 */
using Dralevik.Mobile.ViewModels.Base;

namespace Dralevik.Mobile.ViewModels.Popups
{
    public class PleaseWaitViewModel : ExtendedBindableObject
    {
        private bool _isBusy = true;
        private bool _isIndicatorVisible;

        public bool IsBusy
        {
            get => _isBusy;
            set => SetField(ref _isBusy, value);
        }

        public bool IsIndicatorVisible
        {
            get => _isIndicatorVisible;
            set => SetField(ref _isIndicatorVisible, value);
        }
    }
}
