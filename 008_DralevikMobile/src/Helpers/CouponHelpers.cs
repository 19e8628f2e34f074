/*
 * Turns coupon or text-ad response models into ICouponStrategy view models, choosing
 * CouponViewModel or TextAdvertisementViewModel from the model's EntityType; any other entity type
 * yields null.
 */
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Models.ResponseModel;
using Dralevik.Mobile.Models.ResponseModels.Advertisement;
using Dralevik.Mobile.Models.ResponseModels.BaseModels;
using Dralevik.Mobile.ViewModels.Items;

namespace Dralevik.Mobile.Helpers
{
    public static class CouponHelpers
    {
        public static ICouponStrategy BuildCouponViewModel(BaseCouponTextAdvertisementResponseModel model)
        {
            ICouponStrategy viewModel = null;
            if (model.EntityType == CouponTextAdEntity.Coupon)
            {
                // The cast assumes EntityType matches the runtime type; a model tagged Coupon that
                // is not a CouponResponseModel throws InvalidCastException.
                viewModel = new CouponViewModel((CouponResponseModel) model);
            }

            if (model.EntityType == CouponTextAdEntity.Advertisement)
            {
                viewModel = new TextAdvertisementViewModel((TextAdvertisementResponseModel) model);
            }

            return viewModel;
        }

        /// <summary>
        /// Extension form for an already typed coupon model: no cast is needed, and the same model
        /// is passed to whichever view model EntityType selects.
        /// </summary>
        public static ICouponStrategy BuildCouponViewModel(this CouponResponseModel model)
        {
            ICouponStrategy viewModel = null;
            if (model.EntityType == CouponTextAdEntity.Coupon)
            {
                viewModel = new CouponViewModel(model);
            }

            if (model.EntityType == CouponTextAdEntity.Advertisement)
            {
                viewModel = new TextAdvertisementViewModel(model);
            }

            return viewModel;
        }
    }
}
