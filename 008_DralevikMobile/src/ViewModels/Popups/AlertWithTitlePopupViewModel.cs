/*
 * Extends the alert popup view model with a Title whose setter passes through SetField.
 */
namespace Dralevik.Mobile.ViewModels.Popups
{
    public class AlertWithTitlePopupViewModel : NewAlertPopupViewModel
    {
        private string _title;

        public string Title
        {
            get { return _title; }
            set { SetField(ref _title, value, nameof(Title)); }
        }
    }
}
