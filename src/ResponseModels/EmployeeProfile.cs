/*
 * Holds an employee record and a translation entry as Newtonsoft.Json data classes. Each property
 * is bound to a fixed JSON key by its JsonProperty attribute. Every property is nullable, either
 * as a reference type or a nullable value type. Every attribute sets NullValueHandling.Ignore, so
 * a key that is missing or null in the payload leaves the property null, and a null property is
 * left out when the object is serialized. Neither class has behaviour of its own; they only carry
 * values between JSON and the calling code.
 */
using System;
using Newtonsoft.Json;

namespace PellaVik.ResponseModels
{
    /// <summary>
    /// A flat employee record covering identity keys, role, names in two language sets, contact
    /// details, clothing sizes, training age bounds, type, country and city. RoleId,
    /// EmployeeTypeId, CountryId and CityId each sit beside a matching name field.
    /// </summary>
    public class EmployeeProfile
    {
        [JsonProperty("EmployeeProfileId", NullValueHandling = NullValueHandling.Ignore)]
        public long? EmployeeProfileId { get; set; }

        /// <summary>
        /// This is typed as Guid?, so the JSON string must parse as a GUID; a string in another
        /// format makes deserialization fail instead of leaving the property null.
        /// </summary>
        [JsonProperty("OwinId", NullValueHandling = NullValueHandling.Ignore)]
        public Guid? OwinId { get; set; }

        [JsonProperty("UserName", NullValueHandling = NullValueHandling.Ignore)]
        public string UserName { get; set; }

        [JsonProperty("RoleName", NullValueHandling = NullValueHandling.Ignore)]
        public string RoleName { get; set; }

        [JsonProperty("RoleId", NullValueHandling = NullValueHandling.Ignore)]
        public Guid? RoleId { get; set; }

        [JsonProperty("FirstName", NullValueHandling = NullValueHandling.Ignore)]
        public string FirstName { get; set; }

        [JsonProperty("LastName", NullValueHandling = NullValueHandling.Ignore)]
        public string LastName { get; set; }

        [JsonProperty("NickName", NullValueHandling = NullValueHandling.Ignore)]
        public string NickName { get; set; }

        /// <summary>
        /// The Language2 trio mirrors FirstName, LastName and NickName as separate keys, and
        /// nothing here links the two sets or falls back from one to the other.
        /// </summary>
        [JsonProperty("FirstNameLanguage2", NullValueHandling = NullValueHandling.Ignore)]
        public string FirstNameLanguage2 { get; set; }

        [JsonProperty("LastNameLanguage2", NullValueHandling = NullValueHandling.Ignore)]
        public string LastNameLanguage2 { get; set; }

        [JsonProperty("NickNameLanguage2", NullValueHandling = NullValueHandling.Ignore)]
        public string NickNameLanguage2 { get; set; }

        [JsonProperty("CommunicationEmail", NullValueHandling = NullValueHandling.Ignore)]
        public string CommunicationEmail { get; set; }

        [JsonProperty("CountryCode", NullValueHandling = NullValueHandling.Ignore)]
        public string CountryCode { get; set; }

        [JsonProperty("MobileNo", NullValueHandling = NullValueHandling.Ignore)]
        public string MobileNo { get; set; }

        [JsonProperty("Designation", NullValueHandling = NullValueHandling.Ignore)]
        public string Designation { get; set; }

        [JsonProperty("EmployeeImage", NullValueHandling = NullValueHandling.Ignore)]
        public string EmployeeImage { get; set; }

        [JsonProperty("EmployeeEmailSignatureImage", NullValueHandling = NullValueHandling.Ignore)]
        public string EmployeeEmailSignatureImage { get; set; }

        [JsonProperty("IsActive", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsActive { get; set; }

        /// <summary>
        /// Sizes are strings, not numbers, so they are kept exactly as sent, and any numeric
        /// comparison has to parse them first.
        /// </summary>
        [JsonProperty("ShoeSize", NullValueHandling = NullValueHandling.Ignore)]
        public string ShoeSize { get; set; }

        [JsonProperty("ShirtSize", NullValueHandling = NullValueHandling.Ignore)]
        public string ShirtSize { get; set; }

        [JsonProperty("TrouserSize", NullValueHandling = NullValueHandling.Ignore)]
        public string TrouserSize { get; set; }

        /// <summary>
        /// The two training age bounds are independent nullable longs, and no check here ties one
        /// to the other.
        /// </summary>
        [JsonProperty("MinAgeAllowedForTraining", NullValueHandling = NullValueHandling.Ignore)]
        public long? MinAgeAllowedForTraining { get; set; }

        [JsonProperty("MaxAgeAllowedForTraining", NullValueHandling = NullValueHandling.Ignore)]
        public long? MaxAgeAllowedForTraining { get; set; }

        /// <summary>
        /// The JSON key is HRMSId while the property is HrmsId. Serialization writes the
        /// attribute's spelling, so renaming the property is harmless, but editing the attribute
        /// string changes the wire key.
        /// </summary>
        [JsonProperty("HRMSId", NullValueHandling = NullValueHandling.Ignore)]
        public string HrmsId { get; set; }

        [JsonProperty("LegalId", NullValueHandling = NullValueHandling.Ignore)]
        public string LegalId { get; set; }

        [JsonProperty("EmployeeTypeId", NullValueHandling = NullValueHandling.Ignore)]
        public long? EmployeeTypeId { get; set; }

        [JsonProperty("EmployeeTypeName", NullValueHandling = NullValueHandling.Ignore)]
        public string EmployeeTypeName { get; set; }

        [JsonProperty("AccessBarCode", NullValueHandling = NullValueHandling.Ignore)]
        public string AccessBarCode { get; set; }

        [JsonProperty("CountryId", NullValueHandling = NullValueHandling.Ignore)]
        public long? CountryId { get; set; }

        [JsonProperty("CountryName", NullValueHandling = NullValueHandling.Ignore)]
        public string CountryName { get; set; }

        [JsonProperty("CityId", NullValueHandling = NullValueHandling.Ignore)]
        public long? CityId { get; set; }

        [JsonProperty("CityName", NullValueHandling = NullValueHandling.Ignore)]
        public string CityName { get; set; }
    }


    /// <summary>
    /// A translation entry holding one key with its English and Arabic text side by side; a
    /// language value that is missing or null stays null.
    /// </summary>
    public class Translation
    {
        [JsonProperty("TranslationId", NullValueHandling = NullValueHandling.Ignore)]
        public long? TranslationId { get; set; }

        [JsonProperty("TranslationKey", NullValueHandling = NullValueHandling.Ignore)]
        public string TranslationKey { get; set; }

        [JsonProperty("EnglishTranslation", NullValueHandling = NullValueHandling.Ignore)]
        public string EnglishTranslation { get; set; }

        [JsonProperty("ArabicTranslation", NullValueHandling = NullValueHandling.Ignore)]
        public string ArabicTranslation { get; set; }
    }
}
