/*
 * Deserializes a notification list reply in which Result is itself the list of NotificationModel
 * entries, not an object wrapping a named list as in the other envelopes. Each entry describes one
 * customer communication: its type, recipient address or number, template, subject and body, send
 * times and send outcome. Every member except CommunicationStatus ignores nulls.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PellaVik.ResponseModels
{
    public class NotificationResponseModel
    {
        [JsonProperty("Success", NullValueHandling = NullValueHandling.Ignore)]
        public bool? Success { get; set; }

        [JsonProperty("Message", NullValueHandling = NullValueHandling.Ignore)]
        public string Message { get; set; }

        [JsonProperty("Result", NullValueHandling = NullValueHandling.Ignore)]
        public List<NotificationModel> Result { get; set; }
    }

    public class NotificationModel
    {
        [JsonProperty("CustomerCommunicationId", NullValueHandling = NullValueHandling.Ignore)]
        public long? CustomerCommunicationId { get; set; }

        [JsonProperty("CommunicationType", NullValueHandling = NullValueHandling.Ignore)]
        public string CommunicationType { get; set; }

        [JsonProperty("CustomerType", NullValueHandling = NullValueHandling.Ignore)]
        public string CustomerType { get; set; }

        [JsonProperty("CustomerId", NullValueHandling = NullValueHandling.Ignore)]
        public long? CustomerId { get; set; }

        [JsonProperty("ToEmail", NullValueHandling = NullValueHandling.Ignore)]
        public string ToEmail { get; set; }

        [JsonProperty("ToMobileNo", NullValueHandling = NullValueHandling.Ignore)]
        public string ToMobileNo { get; set; }

        [JsonProperty("TemplateName", NullValueHandling = NullValueHandling.Ignore)]
        public string TemplateName { get; set; }

        [JsonProperty("TemplateCode", NullValueHandling = NullValueHandling.Ignore)]
        public string TemplateCode { get; set; }

        [JsonProperty("CommunicationSubject", NullValueHandling = NullValueHandling.Ignore)]
        public string CommunicationSubject { get; set; }

        [JsonProperty("CommunicationBody", NullValueHandling = NullValueHandling.Ignore)]
        public string CommunicationBody { get; set; }

        /// <summary>
        /// SentOn and ToSendOn are DateTimeOffset?, so the offset written in the JSON is kept with
        /// each instant.
        /// </summary>
        [JsonProperty("SentOn", NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? SentOn { get; set; }

        [JsonProperty("ToSendOn", NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? ToSendOn { get; set; }

        /// <summary>
        /// IsSent, SendMessage and CommunicationStatus are separate values, and nothing here keeps
        /// them consistent with SentOn.
        /// </summary>
        [JsonProperty("IsSent", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsSent { get; set; }

        [JsonProperty("SendMessage", NullValueHandling = NullValueHandling.Ignore)]
        public string SendMessage { get; set; }

        /// <summary>
        /// Typed as object with no null handling, so Newtonsoft.Json fills it with a primitive or a
        /// JToken matching whatever JSON arrives, and writes null back out when it is unset.
        /// Readers must check its runtime type before using it.
        /// </summary>
        [JsonProperty("CommunicationStatus")]
        public object CommunicationStatus { get; set; }
    }
}
