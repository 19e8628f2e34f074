/*
 * Deserializes a JSON array into a list of the shared coupon and text-advertisement base type.
 * Each element is read both as a coupon and as a text advertisement. The text-advertisement
 * reading is kept when its Id is non-zero; otherwise the coupon is kept. Writing is not supported,
 * and CanConvert accepts every type.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Dralevik.Mobile.Models.ResponseModel;
using Dralevik.Mobile.Models.ResponseModels.Advertisement;
using Dralevik.Mobile.Models.ResponseModels.BaseModels;
using System;
using System.Collections.Generic;

namespace Dralevik.Mobile.Models.JsonConverters
{
    public class CouponAdvertisementModelConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // JArray.Load expects the reader to be at an array and throws otherwise.
            var jsonArray = JArray.Load(reader);

            var list = new List<BaseCouponTextAdvertisementResponseModel>();

            foreach (var jsonToken in jsonArray)
            {
                var couponModel = jsonToken.ToObject<CouponResponseModel>();
                var textAdvmodel = jsonToken.ToObject<TextAdvertisementResponseModel>();

                // For example, an element that reads as a text advertisement with Id 5 is added as
                // one, while an element whose text-advertisement Id comes out as 0 is added as a
                // coupon.
                if (textAdvmodel.Id != 0)
                    list.Add(textAdvmodel);
                else
                    list.Add(couponModel);
            }

            return list;
        }

        public override bool CanConvert(Type objectType)
        {
            return true;
        }
    }
}
