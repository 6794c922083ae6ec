/*
 * Deserializes the available-spot reply, in which Result binds to SpotDetails and ResultList is
 * kept as an untyped object. SpotDetails is a list of spots, each with an id, name, code, booking
 * state, two image URLs and a member id.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PellaVik.ResponseModels
{
    public class GetAvailableSpotWithLayoutResponseModel
    {
        [JsonProperty("Success", NullValueHandling = NullValueHandling.Ignore)]
        public bool? Success { get; set; }

        [JsonProperty("Message", NullValueHandling = NullValueHandling.Ignore)]
        public string Message { get; set; }

        [JsonProperty("Result", NullValueHandling = NullValueHandling.Ignore)]
        public List<SpotDetail> SpotDetails { get; set; }

        /// <summary>
        /// With type object and no null handling, any JSON shape is accepted here, and a null is
        /// written out when serializing.
        /// </summary>
        [JsonProperty("ResultList")]
        public object ResultList { get; set; }
    }

    public class SpotDetail
    {
        [JsonProperty("SpotId", NullValueHandling = NullValueHandling.Ignore)]
        public long? SpotId { get; set; }

        [JsonProperty("SpotName", NullValueHandling = NullValueHandling.Ignore)]
        public string SpotName { get; set; }

        /// <summary>
        /// IsBooked is a long?, not a bool, so code must test it as a number rather than as true or
        /// false.
        /// </summary>
        [JsonProperty("IsBooked", NullValueHandling = NullValueHandling.Ignore)]
        public long? IsBooked { get; set; }

        [JsonProperty("SpotCode", NullValueHandling = NullValueHandling.Ignore)]
        public string SpotCode { get; set; }

        [JsonProperty("SpotImageUrl", NullValueHandling = NullValueHandling.Ignore)]
        public string SpotImageUrl { get; set; }

        [JsonProperty("SpotBookedImageUrl", NullValueHandling = NullValueHandling.Ignore)]
        public string SpotBookedImageUrl { get; set; }

        [JsonProperty("MemberId", NullValueHandling = NullValueHandling.Ignore)]
        public long? MemberId { get; set; }
    }
}
