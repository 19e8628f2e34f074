/*
 * Extends the alert-with-title popup model with a bold message, an image source and an above-title
 * text. Each is stored through SetField like the base texts.
 */
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Resources;

namespace Dralevik.Mobile.ViewModels.Popups
{
	public class ImageAlertWithTitlePopupViewModel : AlertWithTitlePopupViewModel
	{
		private string _boldMessage;
		private string _imageSource;
		private string _aboveTitleText;

		public string BoldMessage
		{
			get => _boldMessage;
			set => SetField(ref _boldMessage, value);
		}

		public string ImageSource
		{
			get => _imageSource;
			set => SetField(ref _imageSource, value);
		}

		public string AboveTitleText
		{
			get => _aboveTitleText;
			set => SetField(ref _aboveTitleText, value);
		}
    }
}
