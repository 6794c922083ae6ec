/*
 * Defines the JSON shape of a dashboard response. An outer envelope with a success flag and a
 * message wraps a DashboardModel, which carries its own success and message plus a customer
 * profile, slider images, an employee profile, alert texts and translations. Json.NET maps each
 * key named in a JsonProperty attribute to its property and leaves null any property whose key is
 * absent. CustomerDetail holds most of the data: identity, contact, location, referral, membership
 * plan and balance fields.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PellaVik.ResponseModels
{
    /// <summary>
    /// Outer envelope; its Result key is read into the DashboardModel property, so the JSON key and
    /// the C# name differ.
    /// </summary>
    public class DashboardResponseModel
    {
        [JsonProperty("Success", NullValueHandling = NullValueHandling.Ignore)]
        public bool? Success { get; set; }

        [JsonProperty("Message", NullValueHandling = NullValueHandling.Ignore)]
        public string Message { get; set; }

        [JsonProperty("Result", NullValueHandling = NullValueHandling.Ignore)]
        public DashboardModel DashboardModel { get; set; }
    }

    /// <summary>
    /// Payload inside Result; it repeats Success and Message, so one response can carry two
    /// separate status pairs, and code checking the outcome has to choose which pair it reads.
    /// </summary>
    public class DashboardModel
    {
        [JsonProperty("Success", NullValueHandling = NullValueHandling.Ignore)]
        public bool? Success { get; set; }

        [JsonProperty("Message", NullValueHandling = NullValueHandling.Ignore)]
        public string Message { get; set; }

        [JsonProperty("CustomerDetail", NullValueHandling = NullValueHandling.Ignore)]
        public CustomerDetail CustomerDetail { get; set; }

        /// <summary>
        /// The list stays null, not empty, when the SliderImages key is missing, so loops over it
        /// need a null check first.
        /// </summary>
        [JsonProperty("SliderImages", NullValueHandling = NullValueHandling.Ignore)]
        public List<SliderImage> SliderImages { get; set; }

        [JsonProperty("EmployeeProfile", NullValueHandling = NullValueHandling.Ignore)]
        public EmployeeProfile EmployeeProfile { get; set; }

        [JsonProperty("AlertMessageDetail", NullValueHandling = NullValueHandling.Ignore)]
        public AlertMessageDetail AlertMessageDetail { get; set; }

        /// <summary>
        /// Translations behaves the same way: a missing key yields null, while an empty JSON array
        /// yields an empty list.
        /// </summary>
        [JsonProperty("Translations", NullValueHandling = NullValueHandling.Ignore)]
        public List<Translation> Translations { get; set; }
    }
    /// <summary>
    /// Holds texts sent by the server for four cases: a redemption that is not allowed, a search
    /// with no text, no registered security question, and the security-question checkbox. Each is a
    /// plain string, and none is formatted here.
    /// </summary>
    public class AlertMessageDetail
    {
        [JsonProperty("RedemptionNotAllowedText", NullValueHandling = NullValueHandling.Ignore)]
        public string RedemptionNotAllowedText { get; set; }

        [JsonProperty("PleaseProvideTextToSearchMessage", NullValueHandling = NullValueHandling.Ignore)]
        public string PleaseProvideTextToSearchMessage { get; set; }

        [JsonProperty("NoSecurityQuestionRegisteredMessage", NullValueHandling = NullValueHandling.Ignore)]
        public string NoSecurityQuestionRegisteredMessage { get; set; }

        [JsonProperty("SecurityQuestionCheckBoxMessage", NullValueHandling = NullValueHandling.Ignore)]
        public string SecurityQuestionCheckBoxMessage { get; set; }
    }

    /// <summary>
    /// Customer profile inside the dashboard payload. Many ids come paired with a display name,
    /// such as AreaId with AreaName or NationalityId with NationalityName. Each member of a pair is
    /// filled on its own, so one can be present while the other is null.
    /// </summary>
    public class CustomerDetail
    {
        [JsonProperty("CustomerId", NullValueHandling = NullValueHandling.Ignore)]
        public long? CustomerId { get; set; }

        [JsonProperty("FirstName", NullValueHandling = NullValueHandling.Ignore)]
        public string FirstName { get; set; }

        [JsonProperty("LastName", NullValueHandling = NullValueHandling.Ignore)]
        public string LastName { get; set; }

        [JsonProperty("NickName", NullValueHandling = NullValueHandling.Ignore)]
        public string NickName { get; set; }

        [JsonProperty("Gender", NullValueHandling = NullValueHandling.Ignore)]
        public string Gender { get; set; }

        [JsonProperty("Email", NullValueHandling = NullValueHandling.Ignore)]
        public string Email { get; set; }

        [JsonProperty("CountryCode", NullValueHandling = NullValueHandling.Ignore)]
        public string CountryCode { get; set; }

        [JsonProperty("Mobile", NullValueHandling = NullValueHandling.Ignore)]
        public string Mobile { get; set; }

        /// <summary>
        /// DateOfBirth and the other DateTime? properties are parsed by Json.NET from the JSON date
        /// text; an absent key leaves null rather than DateTime.MinValue.
        /// </summary>
        [JsonProperty("DateOfBirth", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? DateOfBirth { get; set; }

        [JsonProperty("AreaId", NullValueHandling = NullValueHandling.Ignore)]
        public long? AreaId { get; set; }

        [JsonProperty("AreaName", NullValueHandling = NullValueHandling.Ignore)]
        public string AreaName { get; set; }

        [JsonProperty("AreaCountry", NullValueHandling = NullValueHandling.Ignore)]
        public string AreaCountry { get; set; }

        [JsonProperty("NationalityId", NullValueHandling = NullValueHandling.Ignore)]
        public long? NationalityId { get; set; }

        [JsonProperty("NationalityName", NullValueHandling = NullValueHandling.Ignore)]
        public string NationalityName { get; set; }

        [JsonProperty("LegalId", NullValueHandling = NullValueHandling.Ignore)]
        public string LegalId { get; set; }

        [JsonProperty("LanguageId", NullValueHandling = NullValueHandling.Ignore)]
        public long? LanguageId { get; set; }

        [JsonProperty("LanguageName", NullValueHandling = NullValueHandling.Ignore)]
        public string LanguageName { get; set; }

        [JsonProperty("LocationId", NullValueHandling = NullValueHandling.Ignore)]
        public long? LocationId { get; set; }

        [JsonProperty("LocationName", NullValueHandling = NullValueHandling.Ignore)]
        public string LocationName { get; set; }

        [JsonProperty("MarketingSourceId", NullValueHandling = NullValueHandling.Ignore)]
        public long? MarketingSourceId { get; set; }

        [JsonProperty("MarketingSourceName", NullValueHandling = NullValueHandling.Ignore)]
        public string MarketingSourceName { get; set; }

        [JsonProperty("CustomerSourceId", NullValueHandling = NullValueHandling.Ignore)]
        public long? CustomerSourceId { get; set; }

        /// <summary>
        /// CustomerSourceName, the RefferedBy ids, PassportNo, CorporateId, MemberToken,
        /// ReferredCode, Mobile2 and the social and external id strings have no NullValueHandling
        /// setting. Unlike the other properties, their nulls are written out as explicit JSON nulls
        /// on serialization.
        /// </summary>
        [JsonProperty("CustomerSourceName")]
        public string CustomerSourceName { get; set; }

        /// <summary>
        /// A referral can point to a lead or to a member, each with its own id and name; nothing
        /// here enforces that only one of them is set.
        /// </summary>
        [JsonProperty("RefferedByLeadId")]
        public long? RefferedByLeadId { get; set; }

        [JsonProperty("RefferedByLeadName", NullValueHandling = NullValueHandling.Ignore)]
        public string RefferedByLeadName { get; set; }

        [JsonProperty("RefferedByMemberId")]
        public long? RefferedByMemberId { get; set; }

        [JsonProperty("RefferedByMemberName", NullValueHandling = NullValueHandling.Ignore)]
        public string RefferedByMemberName { get; set; }

        [JsonProperty("HostId", NullValueHandling = NullValueHandling.Ignore)]
        public long? HostId { get; set; }

        [JsonProperty("HostName", NullValueHandling = NullValueHandling.Ignore)]
        public string HostName { get; set; }

        [JsonProperty("MarketingConsent", NullValueHandling = NullValueHandling.Ignore)]
        public bool? MarketingConsent { get; set; }

        /// <summary>
        /// Typed as object, so Json.NET stores whatever JSON value arrives: a string or number as
        /// its CLR value, an object or array as a JToken. Callers must test the runtime type before
        /// using it.
        /// </summary>
        [JsonProperty("PassportNo")]
        public object PassportNo { get; set; }

        /// <summary>
        /// IsMember and IsLead are independent flags, and either may be null when its key is
        /// absent, so a null check is needed before treating one as false.
        /// </summary>
        [JsonProperty("IsMember", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsMember { get; set; }

        [JsonProperty("IsLead", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsLead { get; set; }

        [JsonProperty("FacebookId")]
        public string FacebookId { get; set; }

        [JsonProperty("TwitterId")]
        public string TwitterId { get; set; }

        [JsonProperty("InstagramId")]
        public string InstagramId { get; set; }

        [JsonProperty("LinkedInId")]
        public string LinkedInId { get; set; }

        [JsonProperty("Mobile2")]
        public string Mobile2 { get; set; }

        [JsonProperty("MembershipNo", NullValueHandling = NullValueHandling.Ignore)]
        public string MembershipNo { get; set; }

        /// <summary>
        /// The numeric status id and its text arrive separately, and no mapping between them is
        /// defined here.
        /// </summary>
        [JsonProperty("MemberCurrentStatusId", NullValueHandling = NullValueHandling.Ignore)]
        public long? MemberCurrentStatusId { get; set; }

        [JsonProperty("MemberCurrentStatus", NullValueHandling = NullValueHandling.Ignore)]
        public string MemberCurrentStatus { get; set; }

        [JsonProperty("ProfileImagePath", NullValueHandling = NullValueHandling.Ignore)]
        public string ProfileImagePath { get; set; }

        /// <summary>
        /// StartDate and EndDate are separate nullable values; nothing here checks that EndDate
        /// falls after StartDate.
        /// </summary>
        [JsonProperty("StartDate", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? StartDate { get; set; }

        [JsonProperty("EndDate", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? EndDate { get; set; }

        [JsonProperty("PlanDescription", NullValueHandling = NullValueHandling.Ignore)]
        public string PlanDescription { get; set; }

        [JsonProperty("HomeClubId", NullValueHandling = NullValueHandling.Ignore)]
        public long? HomeClubId { get; set; }

        [JsonProperty("HomeClubName", NullValueHandling = NullValueHandling.Ignore)]
        public string HomeClubName { get; set; }

        [JsonProperty("CorporateId")]
        public long? CorporateId { get; set; }

        [JsonProperty("CustomerNotes", NullValueHandling = NullValueHandling.Ignore)]
        public string CustomerNotes { get; set; }

        [JsonProperty("MemberToken")]
        public string MemberToken { get; set; }

        /// <summary>
        /// MembershipBalance, TopupBalance and CreditNoteBalance are integer types while
        /// ReservationAmount is a string, so the two kinds of amount cannot be combined without
        /// parsing first.
        /// </summary>
        [JsonProperty("MembershipBalance", NullValueHandling = NullValueHandling.Ignore)]
        public long? MembershipBalance { get; set; }

        [JsonProperty("TopupBalance", NullValueHandling = NullValueHandling.Ignore)]
        public long? TopupBalance { get; set; }

        /// <summary>
        /// ShowReservation, ShowCorporate and ShowCcInforUpdate are nullable flags; null stays
        /// distinct from false when the key is missing.
        /// </summary>
        [JsonProperty("ShowReservation", NullValueHandling = NullValueHandling.Ignore)]
        public bool? ShowReservation { get; set; }

        [JsonProperty("ReservationAmount", NullValueHandling = NullValueHandling.Ignore)]
        public string ReservationAmount { get; set; }

        [JsonProperty("PlanTierId", NullValueHandling = NullValueHandling.Ignore)]
        public long? PlanTierId { get; set; }

        [JsonProperty("PlanTierName", NullValueHandling = NullValueHandling.Ignore)]
        public string PlanTierName { get; set; }

        /// <summary>
        /// OldMembershipNumber is numeric while MembershipNo is a string, so the two cannot be
        /// compared directly.
        /// </summary>
        [JsonProperty("OldMembershipNumber", NullValueHandling = NullValueHandling.Ignore)]
        public long? OldMembershipNumber { get; set; }

        [JsonProperty("Prefix", NullValueHandling = NullValueHandling.Ignore)]
        public string Prefix { get; set; }

        [JsonProperty("CorporateName", NullValueHandling = NullValueHandling.Ignore)]
        public string CorporateName { get; set; }

        [JsonProperty("ShowCorporate", NullValueHandling = NullValueHandling.Ignore)]
        public bool? ShowCorporate { get; set; }

        [JsonProperty("JoinDate", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? JoinDate { get; set; }

        /// <summary>
        /// The JSON key spells CCInfor in capitals while the C# name uses Cc; the attribute carries
        /// the mapping between them.
        /// </summary>
        [JsonProperty("ShowCCInforUpdate", NullValueHandling = NullValueHandling.Ignore)]
        public bool? ShowCcInforUpdate { get; set; }

        [JsonProperty("ReferredCode")]
        public string ReferredCode { get; set; }

        [JsonProperty("ShukranId")]
        public string ShukranId { get; set; }

        [JsonProperty("MyZoneId")]
        public string MyZoneId { get; set; }

        [JsonProperty("Barcode", NullValueHandling = NullValueHandling.Ignore)]
        public string Barcode { get; set; }

        [JsonProperty("CreditNoteBalance", NullValueHandling = NullValueHandling.Ignore)]
        public long? CreditNoteBalance { get; set; }
        [JsonProperty("MainMemberName", NullValueHandling = NullValueHandling.Ignore)]
        public string MainMemberName { get; set; }
    }
}
