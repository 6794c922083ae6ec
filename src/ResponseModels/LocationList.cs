/*
 * Deserializes a location list reply made of Success, Message and a Result object whose
 * LocationList key carries the entries. Each entry has an id, a name and an active flag, and any
 * list, entry or field is null when its key is absent.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PellaVik.ResponseModels
{
    public class LocationResponseModel
    {
        [JsonProperty("Success", NullValueHandling = NullValueHandling.Ignore)]
        public bool? Success { get; set; }

        [JsonProperty("Message", NullValueHandling = NullValueHandling.Ignore)]
        public string Message { get; set; }

        [JsonProperty("Result", NullValueHandling = NullValueHandling.Ignore)]
        public LocationResponseDetail Result { get; set; }
    }

    public class LocationResponseDetail
    {
        [JsonProperty("LocationList", NullValueHandling = NullValueHandling.Ignore)]
        public List<LocationList> LocationList { get; set; }
    }

    public class LocationList
    {
        /// <summary>
        /// Typed as int? rather than long? like the other ids, so a JSON id outside the Int32 range
        /// makes deserialization fail.
        /// </summary>
        [JsonProperty("LocationId", NullValueHandling = NullValueHandling.Ignore)]
        public int? LocationId { get; set; }

        [JsonProperty("LocationName", NullValueHandling = NullValueHandling.Ignore)]
        public string LocationName { get; set; }

        [JsonProperty("IsActive", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsActive { get; set; }
    }
}
