using System.Threading.Tasks;
using Dralevik.Mobile.Interfaces.Native;
using Dralevik.Mobile.Managers;
using Dralevik.Mobile.Pages.Native.TormeTor;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.Models.Native
{
    /// <summary>
    /// Base for the native checkout views that read or change cards and addresses.
    /// </summary>
    public abstract class BasePaymentViewModel : BaseNativeBottomSheetViewModel
    {
        private bool _isLoading;
        private bool _isSameAsShippingAddress;

        protected PaymentManager PaymentManager => DependencyService.Container.Resolve<PaymentManager>();

        public bool IsLoading
        {
            get => _isLoading;
            set => SetField(ref _isLoading, value);
        }

        /// <summary>
        /// Every set refills or clears the billing fields through SetBillingAddress.
        /// </summary>
        public bool IsSameAsShippingAddress
        {
            get => _isSameAsShippingAddress;
            set
            {
                SetField(ref _isSameAsShippingAddress, value);
                SetBillingAddress(value);
            }
        }

        protected BasePaymentViewModel(IExtensionNavigationService navigationService) : base(navigationService)
        {
        }

        /// <summary>
        /// Does nothing here; views with a billing form override it.
        /// </summary>
        protected virtual void SetBillingAddress(bool hasAddress)
        {
        }

        /// <summary>
        /// Reloads cards and addresses and stores them locally; false, with the cache untouched,
        /// when nothing came back.
        /// </summary>
        public async Task<bool> UpdatePaymentInfoCacheAsync()
        {
            IsLoading = true;
            var paymentInfo = await PaymentManager.GetPaymentInfoAsync();
            IsLoading = false;

            if (paymentInfo != null)
            {
                PaymentManager.SaveLocalCache(paymentInfo);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Continues the purchase once the payment data is complete: the cache is refreshed so the
        /// review reads the new card or address, and the review replaces the forms in the stack.
        /// </summary>
        protected async Task ShowReviewPageAsync(TagDataModel tagDataModel)
        {
            await UpdatePaymentInfoCacheAsync();

            var reviewOrderView = new ReviewOrderView
            {
                BindingContext = new ReviewOrderViewModel(NavigationService, tagDataModel)
                {
                    PageName = "kp_review_order"
                }
            };

            await NavigationService.PushAndReplaceViewAsync(reviewOrderView);
        }
    }
}
