/*
 * Payment methods screen: passes the running application and an all-sides save area type to its
 * base page, then builds its XAML-declared layout.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.ViewModels.MyAccount;
using Xamarin.Forms;

namespace Dralevik.Mobile.Pages.MyAccount
{
	[ScreenName("payment_methods")]
	public partial class PaymentMethodsPage : BaseContentPage
	{
		#region Constructors

		public PaymentMethodsPage() : base(RuntimeContext.Application, SaveAreaType.AllSides)
		{
			// Creates the controls declared in the page's XAML markup.
			InitializeComponent();
		}

		#endregion
	}
}
