/*
 * Describes the JSON shape of a response that reports booked check-in slots. It holds a success
 * flag, a message and a list of bookings. Each booking carries slot date, location, customer and
 * plan details, a booking window, check-in and check-out ids, channel flags and a cancellation
 * time. Json.NET fills each property from the key named in its JsonProperty attribute.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PellaVik.ResponseModels
{
    public class CheckinSlotBookedResponseModel
    {
        /// <summary>
        /// Every property is nullable, so a key missing from the JSON leaves null rather than a
        /// default such as false or zero, and NullValueHandling.Ignore keeps those nulls out when
        /// the object is serialized back.
        /// </summary>
        [JsonProperty("Success", NullValueHandling = NullValueHandling.Ignore)]
        public bool? Success { get; set; }

        [JsonProperty("Message", NullValueHandling = NullValueHandling.Ignore)]
        public string Message { get; set; }

        [JsonProperty("Result", NullValueHandling = NullValueHandling.Ignore)]
        public List<CheckinSlotBookedModel> Result { get; set; }
    }

    public class CheckinSlotBookedModel
    {
        [JsonProperty("SlotDate", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? SlotDate { get; set; }

        [JsonProperty("LocationId", NullValueHandling = NullValueHandling.Ignore)]
        public long? LocationId { get; set; }

        [JsonProperty("LocationName", NullValueHandling = NullValueHandling.Ignore)]
        public string LocationName { get; set; }

        [JsonProperty("CustomerId", NullValueHandling = NullValueHandling.Ignore)]
        public long? CustomerId { get; set; }

        [JsonProperty("CustomerName", NullValueHandling = NullValueHandling.Ignore)]
        public string CustomerName { get; set; }

        [JsonProperty("MembershipNumber", NullValueHandling = NullValueHandling.Ignore)]
        public string MembershipNumber { get; set; }

        [JsonProperty("PlanDescription", NullValueHandling = NullValueHandling.Ignore)]
        public string PlanDescription { get; set; }

        [JsonProperty("Gender", NullValueHandling = NullValueHandling.Ignore)]
        public string Gender { get; set; }

        [JsonProperty("BookingStartDateTime", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? BookingStartDateTime { get; set; }

        [JsonProperty("BookingEndDateTime", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? BookingEndDateTime { get; set; }

        /// <summary>
        /// CheckinId, CheckoutId, IsBookedOnPOS and CancellationDateTime have no NullValueHandling
        /// setting, so on serialization a null here is written as an explicit JSON null instead of
        /// being dropped.
        /// </summary>
        [JsonProperty("CheckinId")]
        public long? CheckinId { get; set; }

        [JsonProperty("CheckoutId")]
        public long? CheckoutId { get; set; }

        [JsonProperty("IsBookedOnWeb", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsBookedOnWeb { get; set; }

        /// <summary>
        /// The JSON key keeps the upper-case POS while the C# property is IsBookedOnPos; the
        /// attribute carries the mapping between them.
        /// </summary>
        [JsonProperty("IsBookedOnPOS")]
        public bool? IsBookedOnPos { get; set; }

        [JsonProperty("CancellationDateTime")]
        public DateTime? CancellationDateTime { get; set; }

        [JsonProperty("BookingDateTime", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? BookingDateTime { get; set; }

        [JsonProperty("SlotBookingType", NullValueHandling = NullValueHandling.Ignore)]
        public string SlotBookingType { get; set; }

        [JsonProperty("IsActive", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsActive { get; set; }
    }
}
