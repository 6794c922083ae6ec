/*
 * Deserializes a group-class slot listing whose reply envelope holds Success, Message and a Result
 * object; the Result's GxSlotList key carries the list of slots. Result binds to a property named
 * GxClassBookSlotListModel, so the C# name and the JSON key differ and only the attribute string
 * links them. Every property is nullable and uses NullValueHandling.Ignore. As a result, a missing
 * Result, a missing list or a missing field each shows up as null rather than as an empty list or
 * a zero.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PellaVik.ResponseModels
{
    public class GxClassBookSlotListResponseModel
    {
        [JsonProperty("Success", NullValueHandling = NullValueHandling.Ignore)]
        public bool? Success { get; set; }

        [JsonProperty("Message", NullValueHandling = NullValueHandling.Ignore)]
        public string Message { get; set; }

        [JsonProperty("Result", NullValueHandling = NullValueHandling.Ignore)]
        public GxClassBookSlotListModel GxClassBookSlotListModel { get; set; }
    }

    public class GxClassBookSlotListModel
    {
        [JsonProperty("GxSlotList", NullValueHandling = NullValueHandling.Ignore)]
        public List<GxSlotList> GxSlotList { get; set; }
    }

    /// <summary>
    /// One bookable slot: where it runs and with whom, when it runs, how many places it has and how
    /// many are taken, plus display text and styling.
    /// </summary>
    public class GxSlotList
    {
        /// <summary>
        /// Bound to the upper-case key ID, so serialization writes ID, not Id.
        /// </summary>
        [JsonProperty("ID", NullValueHandling = NullValueHandling.Ignore)]
        public long? Id { get; set; }

        [JsonProperty("LocationId", NullValueHandling = NullValueHandling.Ignore)]
        public long? LocationId { get; set; }

        [JsonProperty("LocationName", NullValueHandling = NullValueHandling.Ignore)]
        public string LocationName { get; set; }

        [JsonProperty("EmployeeProfileId", NullValueHandling = NullValueHandling.Ignore)]
        public long? EmployeeProfileId { get; set; }

        [JsonProperty("EmployeeName", NullValueHandling = NullValueHandling.Ignore)]
        public string EmployeeName { get; set; }

        /// <summary>
        /// Despite its name this is a Uri, so Newtonsoft.Json builds a Uri from the JSON string
        /// instead of keeping the raw text.
        /// </summary>
        [JsonProperty("EmployeeImageName", NullValueHandling = NullValueHandling.Ignore)]
        public Uri EmployeeImageName { get; set; }

        /// <summary>
        /// CalendarDate, StartTime and EndTime arrive as three separate values, and nothing here
        /// checks that StartTime comes before EndTime or that both fall on CalendarDate.
        /// </summary>
        [JsonProperty("CalendarDate", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? CalendarDate { get; set; }

        [JsonProperty("StartTime", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? StartTime { get; set; }

        [JsonProperty("EndTime", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? EndTime { get; set; }

        [JsonProperty("EmployeeSlotId", NullValueHandling = NullValueHandling.Ignore)]
        public long? EmployeeSlotId { get; set; }

        [JsonProperty("SlotBookingId", NullValueHandling = NullValueHandling.Ignore)]
        public long? SlotBookingId { get; set; }

        /// <summary>
        /// Capacity and Booked are independent counts; nothing here works out the free places or
        /// caps Booked at Capacity.
        /// </summary>
        [JsonProperty("Capacity", NullValueHandling = NullValueHandling.Ignore)]
        public long? Capacity { get; set; }

        [JsonProperty("Booked", NullValueHandling = NullValueHandling.Ignore)]
        public long? Booked { get; set; }

        [JsonProperty("RoomId", NullValueHandling = NullValueHandling.Ignore)]
        public long? RoomId { get; set; }

        [JsonProperty("RoomName", NullValueHandling = NullValueHandling.Ignore)]
        public string RoomName { get; set; }

        [JsonProperty("ItemId", NullValueHandling = NullValueHandling.Ignore)]
        public long? ItemId { get; set; }

        [JsonProperty("SlotDescription", NullValueHandling = NullValueHandling.Ignore)]
        public string SlotDescription { get; set; }

        [JsonProperty("SlotColor", NullValueHandling = NullValueHandling.Ignore)]
        public string SlotColor { get; set; }

        [JsonProperty("FormType", NullValueHandling = NullValueHandling.Ignore)]
        public string FormType { get; set; }

        [JsonProperty("Remarks", NullValueHandling = NullValueHandling.Ignore)]
        public string Remarks { get; set; }

        [JsonProperty("ClassShortDescription", NullValueHandling = NullValueHandling.Ignore)]
        public string ClassShortDescription { get; set; }

        [JsonProperty("ClassImage", NullValueHandling = NullValueHandling.Ignore)]
        public string ClassImage { get; set; }

        [JsonProperty("BookingConfirmationMessage", NullValueHandling = NullValueHandling.Ignore)]
        public string BookingConfirmationMessage { get; set; }
    }
}
