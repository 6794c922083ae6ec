/*
 * Data shapes that Newtonsoft.Json reads from and writes to JSON, where each JsonProperty string,
 * not the C# name, sets the key matched on the wire. Several types are envelopes that pair a
 * Success flag and a Message with a Result payload. That payload is a typed model, a list, or a
 * plain object left as raw JSON tokens. With NullValueHandling.Ignore, a null is left out when
 * writing, and a JSON null is skipped when reading, so the property keeps its default of null.
 * Every value-type field is nullable, so a missing key reads as null rather than zero or false.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace PellaVik.ResponseModels
{
    /// <summary>
    /// Flat record for one session that holds booking, invoice, item, room, spot and trainer fields
    /// side by side; no field refers to another object.
    /// </summary>
    public class SessionUserModel
    {
        [JsonProperty("ConductionId", NullValueHandling = NullValueHandling.Ignore)]
        public long? ConductionId { get; set; }

        /// <summary>
        /// No Ignore option here, so a null SlotBookingId is written as an explicit JSON null; the
        /// same holds for InvoiceItemId, the three event timestamps below, SessionDiscount and
        /// Remarks.
        /// </summary>
        [JsonProperty("SlotBookingId")]
        public long? SlotBookingId { get; set; }

        [JsonProperty("TrainerId", NullValueHandling = NullValueHandling.Ignore)]
        public long? TrainerId { get; set; }

        [JsonProperty("Trainer", NullValueHandling = NullValueHandling.Ignore)]
        public string Trainer { get; set; }

        [JsonProperty("ItemId", NullValueHandling = NullValueHandling.Ignore)]
        public long? ItemId { get; set; }

        [JsonProperty("ItemDescription", NullValueHandling = NullValueHandling.Ignore)]
        public string ItemDescription { get; set; }

        [JsonProperty("InvoiceItemId")]
        public long? InvoiceItemId { get; set; }

        [JsonProperty("InvoiceNo", NullValueHandling = NullValueHandling.Ignore)]
        public string InvoiceNo { get; set; }

        [JsonProperty("SaleDate", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? SaleDate { get; set; }

        [JsonProperty("ItemStartDate", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? ItemStartDate { get; set; }

        [JsonProperty("ItemEndDate", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? ItemEndDate { get; set; }

        [JsonProperty("SessionNumber", NullValueHandling = NullValueHandling.Ignore)]
        public long? SessionNumber { get; set; }

        [JsonProperty("BookingDateTime")]
        public DateTime? BookingDateTime { get; set; }

        [JsonProperty("ConductionDateTime")]
        public DateTime? ConductionDateTime { get; set; }

        [JsonProperty("NoShowDateTime")]
        public DateTime? NoShowDateTime { get; set; }

        /// <summary>
        /// SessionValue and SessionDiscount are whole numbers while TaxAmount is a double, so
        /// arithmetic mixing them is done in double, e.g. 100 + 7.5 gives 107.5.
        /// </summary>
        [JsonProperty("SessionValue", NullValueHandling = NullValueHandling.Ignore)]
        public long? SessionValue { get; set; }

        [JsonProperty("SessionDiscount")]
        public long? SessionDiscount { get; set; }

        [JsonProperty("TaxAmount", NullValueHandling = NullValueHandling.Ignore)]
        public double? TaxAmount { get; set; }

        [JsonProperty("RoomId", NullValueHandling = NullValueHandling.Ignore)]
        public long? RoomId { get; set; }

        [JsonProperty("RoomName", NullValueHandling = NullValueHandling.Ignore)]
        public string RoomName { get; set; }

        [JsonProperty("RoomSpotId", NullValueHandling = NullValueHandling.Ignore)]
        public long? RoomSpotId { get; set; }

        [JsonProperty("RoomSpotName", NullValueHandling = NullValueHandling.Ignore)]
        public string RoomSpotName { get; set; }

        [JsonProperty("Remarks")]
        public string Remarks { get; set; }

        /// <summary>
        /// These Show flags are tri-state: an absent or null key leaves null, which is not false. A
        /// test like ShowBooking == true treats null as false, while reading .Value on a null flag
        /// throws InvalidOperationException.
        /// </summary>
        [JsonProperty("ShowChangeStartDate", NullValueHandling = NullValueHandling.Ignore)]
        public bool? ShowChangeStartDate { get; set; }

        [JsonProperty("ShowChangeEndDate", NullValueHandling = NullValueHandling.Ignore)]
        public bool? ShowChangeEndDate { get; set; }

        [JsonProperty("ShowChangeTrainer", NullValueHandling = NullValueHandling.Ignore)]
        public bool? ShowChangeTrainer { get; set; }

        [JsonProperty("ShowBooking", NullValueHandling = NullValueHandling.Ignore)]
        public bool? ShowBooking { get; set; }

        [JsonProperty("ShowSpotBooking", NullValueHandling = NullValueHandling.Ignore)]
        public bool? ShowSpotBooking { get; set; }

        [JsonProperty("ShowConduction", NullValueHandling = NullValueHandling.Ignore)]
        public bool? ShowConduction { get; set; }

        [JsonProperty("ShowNoShow", NullValueHandling = NullValueHandling.Ignore)]
        public bool? ShowNoShow { get; set; }

        [JsonProperty("ShowCancelBooking", NullValueHandling = NullValueHandling.Ignore)]
        public bool? ShowCancelBooking { get; set; }

        [JsonProperty("ClassShortDescription", NullValueHandling = NullValueHandling.Ignore)]
        public string ClassShortDescription { get; set; }

        [JsonProperty("ClassImage", NullValueHandling = NullValueHandling.Ignore)]
        public string ClassImage { get; set; }

        [JsonProperty("BookingCancelConfirmationMessage", NullValueHandling = NullValueHandling.Ignore)]
        public string BookingCancelConfirmationMessage { get; set; }

    }

    /// <summary>
    /// Package item as returned by the service; it shares its name with PellaVik.Models.Item, so
    /// files using both namespaces need a qualified name.
    /// </summary>
    public class Item
    {
        /// <summary>
        /// The numeric key of this item is a long, unlike the string Id of PellaVik.Models.Item, so
        /// moving values between the two types needs a conversion.
        /// </summary>
        [JsonProperty("MstInvItemNo", NullValueHandling = NullValueHandling.Ignore)]
        public long? MstInvItemNo { get; set; }

        [JsonProperty("Description", NullValueHandling = NullValueHandling.Ignore)]
        public string Description { get; set; }

        /// <summary>
        /// The C# names PosPrice and NonMemberPosPrice differ in case from their JSON keys; of the
        /// two, only NonMemberPOSPrice is written as null when unset.
        /// </summary>
        [JsonProperty("POSPrice", NullValueHandling = NullValueHandling.Ignore)]
        public double? PosPrice { get; set; }

        [JsonProperty("NonMemberPOSPrice")]
        public double? NonMemberPosPrice { get; set; }

        [JsonProperty("ExpireInDays", NullValueHandling = NullValueHandling.Ignore)]
        public long? ExpireInDays { get; set; }

        [JsonProperty("ItemClassID", NullValueHandling = NullValueHandling.Ignore)]
        public long? ItemClassId { get; set; }

        [JsonProperty("ShowOnPOS", NullValueHandling = NullValueHandling.Ignore)]
        public bool? ShowOnPos { get; set; }

        [JsonProperty("LocationID", NullValueHandling = NullValueHandling.Ignore)]
        public long? LocationId { get; set; }

    }

    /// <summary>
    /// Each instance holds the fields of one trainer, even though the type name is plural.
    /// </summary>
    public class TrainerList
    {
        [JsonProperty("UserId", NullValueHandling = NullValueHandling.Ignore)]
        public long? UserId { get; set; }

        [JsonProperty("FName", NullValueHandling = NullValueHandling.Ignore)]
        public string FName { get; set; }

        [JsonProperty("LName", NullValueHandling = NullValueHandling.Ignore)]
        public string LName { get; set; }

        [JsonProperty("FullName", NullValueHandling = NullValueHandling.Ignore)]
        public string FullName { get; set; }

        [JsonProperty("Email", NullValueHandling = NullValueHandling.Ignore)]
        public string Email { get; set; }

        /// <summary>
        /// OwinUserId and RoleId are read as Guids, so a string under these keys that is not a
        /// valid GUID makes deserialization fail.
        /// </summary>
        [JsonProperty("OwinUserId", NullValueHandling = NullValueHandling.Ignore)]
        public Guid? OwinUserId { get; set; }

        [JsonProperty("NickName")]
        public string NickName { get; set; }

        /// <summary>
        /// Unlike the string image fields elsewhere in this file, UserImage is a Uri, so Json.NET
        /// converts the JSON string when reading and writes it back as a string.
        /// </summary>
        [JsonProperty("UserImage")]
        public Uri UserImage { get; set; }

        [JsonProperty("RoleId", NullValueHandling = NullValueHandling.Ignore)]
        public Guid? RoleId { get; set; }
    }

    public class SliderImage
    {

        [JsonProperty("SliderId", NullValueHandling = NullValueHandling.Ignore)]
        public long? SliderId { get; set; }

        [JsonProperty("SliderName", NullValueHandling = NullValueHandling.Ignore)]
        public string SliderName { get; set; }

        [JsonProperty("SliderType", NullValueHandling = NullValueHandling.Ignore)]
        public string SliderType { get; set; }

        [JsonProperty("SliderDetailId", NullValueHandling = NullValueHandling.Ignore)]
        public long? SliderDetailId { get; set; }

        [JsonProperty("SliderImagePath", NullValueHandling = NullValueHandling.Ignore)]
        public string SliderImagePath { get; set; }

        [JsonProperty("SliderImageCaption1", NullValueHandling = NullValueHandling.Ignore)]
        public string SliderImageCaption1 { get; set; }

        /// <summary>
        /// Typed as object, so Json.NET stores whatever token arrives: a string, number or boolean
        /// as its primitive value, a JSON object or array as a JObject or JArray, and null as null.
        /// </summary>
        [JsonProperty("SliderActionLink")]
        public object SliderActionLink { get; set; }
    }

    /// <summary>
    /// This type has no JsonProperty attributes, so it serializes under its C# names. Item here
    /// resolves to the Item class of this namespace, not PellaVik.Models.Item.
    /// </summary>
    public class BuyTrainingSessionModel
    {
        public TrainerList SelectedTrainer { get; set; }

        public Item SelectedItem { get; set; }
    }

    /// <summary>
    /// Envelope for a referral lookup. A missing or null Result leaves the list null rather than
    /// empty, so callers iterating it need a null check.
    /// </summary>
    public class ReferralListResponseModel
    {
        [JsonProperty("Success", NullValueHandling = NullValueHandling.Ignore)]
        public bool? Success { get; set; }

        [JsonProperty("Message", NullValueHandling = NullValueHandling.Ignore)]
        public string Message { get; set; }

        [JsonProperty("Result", NullValueHandling = NullValueHandling.Ignore)]
        public List<ReferralListModel> Result { get; set; }
    }

    public class ReferralListModel
    {
        [JsonProperty("CustomerId", NullValueHandling = NullValueHandling.Ignore)]
        public long? CustomerId { get; set; }

        [JsonProperty("FirstName", NullValueHandling = NullValueHandling.Ignore)]
        public string FirstName { get; set; }

        [JsonProperty("LastName", NullValueHandling = NullValueHandling.Ignore)]
        public string LastName { get; set; }

        [JsonProperty("Email")]
        public string Email { get; set; }

        [JsonProperty("Mobile", NullValueHandling = NullValueHandling.Ignore)]
        public string Mobile { get; set; }

        /// <summary>
        /// DateTimeOffset keeps the offset sent with the date, unlike the DateTime fields of
        /// SessionUserModel.
        /// </summary>
        [JsonProperty("ReferralDate", NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? ReferralDate { get; set; }

        /// <summary>
        /// This field and the four object fields after it take the runtime type of whatever JSON
        /// token arrives, so callers have to check that type before casting.
        /// </summary>
        [JsonProperty("IsRefferalApproved")]
        public object IsRefferalApproved { get; set; }

        [JsonProperty("MembershipNo", NullValueHandling = NullValueHandling.Ignore)]
        public string MembershipNo { get; set; }

        [JsonProperty("PlanDescription")]
        public object PlanDescription { get; set; }

        [JsonProperty("JoinDate")]
        public object JoinDate { get; set; }

        [JsonProperty("HomeClubId")]
        public object HomeClubId { get; set; }

        [JsonProperty("HomeClubName")]
        public object HomeClubName { get; set; }

        [JsonProperty("IsJoined", NullValueHandling = NullValueHandling.Ignore)]
        public string IsJoined { get; set; }
    }

    /// <summary>
    /// Outcome is reported at two levels: Success on this envelope, and IsCompleted with
    /// ErrorMessage inside Result. A reply can carry Success true with IsCompleted false, so both
    /// levels decide whether the call worked.
    /// </summary>
    public class SimpleProcedureResponseModel
    {
        [JsonProperty("Success", NullValueHandling = NullValueHandling.Ignore)]
        public bool? Success { get; set; }

        [JsonProperty("Message", NullValueHandling = NullValueHandling.Ignore)]
        public string Message { get; set; }

        [JsonProperty("Result", NullValueHandling = NullValueHandling.Ignore)]
        public SimpleProcedureModel Result { get; set; }
    }
    public class SimpleProcedureModel
    {
        [JsonProperty("IsCompleted", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsCompleted { get; set; }

        [JsonProperty("ErrorMessage", NullValueHandling = NullValueHandling.Ignore)]
        public string ErrorMessage { get; set; }
    }

    /// <summary>
    /// Result and ResultList are untyped, so structured payloads arrive as a JObject or JArray and
    /// need converting, for example with ToObject. When unset, ResultList is written as null while
    /// Result is omitted.
    /// </summary>
    public class SimpleResponseModel
    {
        [JsonProperty("Success", NullValueHandling = NullValueHandling.Ignore)]
        public bool? Success { get; set; }

        [JsonProperty("Message", NullValueHandling = NullValueHandling.Ignore)]
        public string Message { get; set; }

        [JsonProperty("Result", NullValueHandling = NullValueHandling.Ignore)]
        public object Result { get; set; }

        [JsonProperty("ResultList")]
        public object ResultList { get; set; }
    }

    public class TrainerProfileListResponseModel
    {
        [JsonProperty("Success", NullValueHandling = NullValueHandling.Ignore)]
        public bool? Success { get; set; }

        [JsonProperty("Message", NullValueHandling = NullValueHandling.Ignore)]
        public string Message { get; set; }

        /// <summary>
        /// The JSON key is Result even though the property is named for its model; the same holds
        /// in TrainingSlotResponseModel and ValidateCustomerForRegistrationResponse, so renaming
        /// the property leaves the mapping intact.
        /// </summary>
        [JsonProperty("Result", NullValueHandling = NullValueHandling.Ignore)]
        public TrainerProfileListModel TrainerProfileListModel { get; set; }
    }

    public class TrainerProfileListModel
    {
        /// <summary>
        /// A missing EmployeeList leaves null, not an empty list.
        /// </summary>
        [JsonProperty("EmployeeList", NullValueHandling = NullValueHandling.Ignore)]
        public List<EmployeeDetail> EmployeeList { get; set; }
    }

    public class EmployeeDetail
    {
        [JsonProperty("EmployeeProfileId", NullValueHandling = NullValueHandling.Ignore)]
        public long? EmployeeProfileId { get; set; }

        [JsonProperty("FirstName", NullValueHandling = NullValueHandling.Ignore)]
        public string FirstName { get; set; }

        [JsonProperty("LastName", NullValueHandling = NullValueHandling.Ignore)]
        public string LastName { get; set; }

        [JsonProperty("DisplayEmployeeName", NullValueHandling = NullValueHandling.Ignore)]
        public string DisplayEmployeeName { get; set; }

        [JsonProperty("EmployeeImage", NullValueHandling = NullValueHandling.Ignore)]
        public string EmployeeImage { get; set; }

        [JsonProperty("ProfileDescription", NullValueHandling = NullValueHandling.Ignore)]
        public string ProfileDescription { get; set; }

        /// <summary>
        /// IsActive is nullable, so an absent key is neither active nor inactive until the caller
        /// picks a default.
        /// </summary>
        [JsonProperty("IsActive", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsActive { get; set; }
    }

    public class TrainingSlotResponseModel
    {
        [JsonProperty("Success", NullValueHandling = NullValueHandling.Ignore)]
        public bool? Success { get; set; }

        [JsonProperty("Message", NullValueHandling = NullValueHandling.Ignore)]
        public string Message { get; set; }

        [JsonProperty("Result", NullValueHandling = NullValueHandling.Ignore)]
        public TrainingSlotModel TrainingSlotModel { get; set; }
    }

    public class TrainingSlotModel
    {
        [JsonProperty("SlotList", NullValueHandling = NullValueHandling.Ignore)]
        public List<SlotList> SlotList { get; set; }
    }

    /// <summary>
    /// One bookable slot. Capacity and Booked are separate nullable counts, so any free-space
    /// figure is left to callers, e.g. Capacity 10 and Booked 7 leave 3, and it can only be
    /// computed when both are present.
    /// </summary>
    public class SlotList
    {
        [JsonProperty("EmployeeSlotId", NullValueHandling = NullValueHandling.Ignore)]
        public long? EmployeeSlotId { get; set; }

        [JsonProperty("Capacity", NullValueHandling = NullValueHandling.Ignore)]
        public long? Capacity { get; set; }

        [JsonProperty("Booked", NullValueHandling = NullValueHandling.Ignore)]
        public long? Booked { get; set; }

        /// <summary>
        /// StartTime and CalendarDate are independent values; nothing here keeps StartTime on the
        /// CalendarDate day.
        /// </summary>
        [JsonProperty("StartTime", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? StartTime { get; set; }

        [JsonProperty("CalendarDate", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? CalendarDate { get; set; }

        [JsonProperty("BookingConfirmationMessage", NullValueHandling = NullValueHandling.Ignore)]
        public string BookingConfirmationMessage { get; set; }
    }

    public class ValidateCustomerForRegistrationResponse
    {
        [JsonProperty("Success", NullValueHandling = NullValueHandling.Ignore)]
        public bool? Success { get; set; }

        [JsonProperty("Message", NullValueHandling = NullValueHandling.Ignore)]
        public string Message { get; set; }

        /// <summary>
        /// The payload under Result repeats the IsCompleted and ErrorMessage pair of
        /// SimpleProcedureModel and adds the customer's id and name. An envelope with Success true
        /// can still hold IsCompleted false, and CustomerId then may be null.
        /// </summary>
        [JsonProperty("Result", NullValueHandling = NullValueHandling.Ignore)]
        public ValidateCustomerForRegistrationModel CustomerDetail { get; set; }
    }

    public class ValidateCustomerForRegistrationModel
    {
        [JsonProperty("IsCompleted", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsCompleted { get; set; }

        [JsonProperty("ErrorMessage", NullValueHandling = NullValueHandling.Ignore)]
        public string ErrorMessage { get; set; }

        [JsonProperty("CustomerId", NullValueHandling = NullValueHandling.Ignore)]
        public long? CustomerId { get; set; }

        [JsonProperty("CustomerName", NullValueHandling = NullValueHandling.Ignore)]
        public string CustomerName { get; set; }
    }
}
