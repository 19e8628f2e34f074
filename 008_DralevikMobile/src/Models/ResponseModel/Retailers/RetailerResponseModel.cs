/*
 * Full retailer detail: base retailer fields plus header and preview images, category ids, special
 * terms from "special_t_and_c", next-steps text, FAQ entries, description and media type.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Dralevik.Mobile.Services;

namespace Dralevik.Mobile.Models.ResponseModel.Retailers
{
    public class RetailerResponseModel : BaseRetailerModel
    {
        public string HeaderImageUri { get; set; }

        public string PreviewImageUri { get; set; }

        public List<int> CategoryIds { get; set; }

        [JsonProperty("special_t_and_c")]
        public string SpecialTermsAndConditions { get; set; }
        public string WhatHappensNext { get; set; }

        public List<QuestionModel> FAQ { get; set; }
        public string Description { get; set; }
        public string MediaType { get; set; }
    }
}
