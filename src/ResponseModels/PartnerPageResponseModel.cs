/*
 * Deserializes a partner listing in which the envelope's Result binds to PartnerPageModel, whose
 * PartnerList key carries the partners. Each partner has an id, a name, long and short
 * descriptions, two image paths and an active flag. All of these are nullable, so a missing key
 * reads as null and a null property is omitted on serialization.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PellaVik.ResponseModels
{
    public class PartnerPageResponseModel
    {
        [JsonProperty("Success", NullValueHandling = NullValueHandling.Ignore)]
        public bool? Success { get; set; }

        [JsonProperty("Message", NullValueHandling = NullValueHandling.Ignore)]
        public string Message { get; set; }

        [JsonProperty("Result", NullValueHandling = NullValueHandling.Ignore)]
        public PartnerPageModel PartnerPageModel { get; set; }
    }

    public class PartnerPageModel
    {
        [JsonProperty("PartnerList", NullValueHandling = NullValueHandling.Ignore)]
        public List<PartnerList> PartnerList { get; set; }
    }

    public class PartnerList
    {
        [JsonProperty("PartnerId", NullValueHandling = NullValueHandling.Ignore)]
        public long? PartnerId { get; set; }

        [JsonProperty("PartnerName", NullValueHandling = NullValueHandling.Ignore)]
        public string PartnerName { get; set; }

        [JsonProperty("PartnerDescription", NullValueHandling = NullValueHandling.Ignore)]
        public string PartnerDescription { get; set; }

        [JsonProperty("PartnerShortDescription", NullValueHandling = NullValueHandling.Ignore)]
        public string PartnerShortDescription { get; set; }

        /// <summary>
        /// Image locations are plain strings, not Uri values, so they are stored exactly as sent
        /// with no parsing.
        /// </summary>
        [JsonProperty("PartnerImagePath", NullValueHandling = NullValueHandling.Ignore)]
        public string PartnerImagePath { get; set; }

        [JsonProperty("OfferImagePath", NullValueHandling = NullValueHandling.Ignore)]
        public string OfferImagePath { get; set; }

        /// <summary>
        /// IsActive is bool?, so an absent value is null, neither true nor false, and any filter
        /// must decide how to treat it.
        /// </summary>
        [JsonProperty("IsActive", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsActive { get; set; }
    }
}
