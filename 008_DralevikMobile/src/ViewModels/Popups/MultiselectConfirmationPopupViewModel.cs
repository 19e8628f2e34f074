/*
 * Confirmation popup model with a title, description, OK button text and icon, each set through
 * SetField. The page name given to the constructor is kept aside and only becomes PageName when
 * UpdatePageName is called, so the caller picks that moment.
 */
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Resources;

namespace Dralevik.Mobile.ViewModels.Popups
{
	public class MultiselectConfirmationPopupViewModel : BasePopupViewModel<PopupResult>
	{
		private string _title;
		private string _description;
		private string _okButtonText;
		private string _iconSource;
		private string _pageName;

		public string Title
		{
			get => _title;
			set => SetField(ref _title, value);
		}

		public string Description
		{
			get => _description;
			set => SetField(ref _description, value);
		}

		public string OkButtonText
		{
			get => _okButtonText;
			set => SetField(ref _okButtonText, value);
		}

		public string IconSource
		{
			get => _iconSource;
			set => SetField(ref _iconSource, value);
		}

		public MultiselectConfirmationPopupViewModel(string pageName)
		{
			CloseWhenOverlayIsClicked = true;
			_pageName = pageName;
		}

		public void UpdatePageName()
		{
			PageName = _pageName;
		}
	}
}
