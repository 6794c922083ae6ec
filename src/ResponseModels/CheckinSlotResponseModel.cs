/*
 * Models the JSON response that lists check-in slots, each with an id, a description, a booked
 * count, a web capacity, a confirmation message and an availability status string.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PellaVik.ResponseModels
{
    public class CheckinSlotResponseModel
    {
        [JsonProperty("Success", NullValueHandling = NullValueHandling.Ignore)]
        public bool? Success { get; set; }

        [JsonProperty("Message", NullValueHandling = NullValueHandling.Ignore)]
        public string Message { get; set; }

        /// <summary>
        /// The JSON key is Result but the property is named CheckinSlotModel, so code reading the
        /// list must use that name; the list stays null, not empty, when the key is absent.
        /// </summary>
        [JsonProperty("Result", NullValueHandling = NullValueHandling.Ignore)]
        public List<CheckinSlotModel> CheckinSlotModel { get; set; }
    }
    public class CheckinSlotModel
    {
        [JsonProperty("CheckinSlotId", NullValueHandling = NullValueHandling.Ignore)]
        public long? CheckinSlotId { get; set; }

        [JsonProperty("SlotDescription", NullValueHandling = NullValueHandling.Ignore)]
        public string SlotDescription { get; set; }

        /// <summary>
        /// Booked and CheckinCapacityWeb are separate nullable counts; nothing here compares them,
        /// so any fullness check has to treat a null in either one.
        /// </summary>
        [JsonProperty("Booked", NullValueHandling = NullValueHandling.Ignore)]
        public long? Booked { get; set; }

        [JsonProperty("CheckinCapacityWeb", NullValueHandling = NullValueHandling.Ignore)]
        public long? CheckinCapacityWeb { get; set; }

        [JsonProperty("BookingConfirmationMessage", NullValueHandling = NullValueHandling.Ignore)]
        public string BookingConfirmationMessage { get; set; }

        [JsonProperty("AvailabilityStatus", NullValueHandling = NullValueHandling.Ignore)]
        public string AvailabilityStatus { get; set; }
    }
}
