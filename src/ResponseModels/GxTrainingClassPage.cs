/*
 * Shapes a group-class page reply: an envelope whose Result holds a trainer list plus remaining,
 * previous and upcoming sessions, each a list of SessionUserModel.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PellaVik.ResponseModels
{
    public class GxClassPageResponseModel
    {
        [JsonProperty("Success", NullValueHandling = NullValueHandling.Ignore)]
        public bool? Success { get; set; }

        [JsonProperty("Message", NullValueHandling = NullValueHandling.Ignore)]
        public string Message { get; set; }

        [JsonProperty("Result", NullValueHandling = NullValueHandling.Ignore)]
        public GxClassPageModel GxClassPageModel { get; set; }
    }

    public class GxClassPageModel
    {
        /// <summary>
        /// Unlike the session lists, this key has no NullValueHandling setting, so the serializer
        /// default applies and an unset list is written out as an explicit null.
        /// </summary>
        [JsonProperty("TrainerList")]
        public List<TrainerList> TrainerList { get; set; }

        [JsonProperty("RemainingSessions", NullValueHandling = NullValueHandling.Ignore)]
        public List<SessionUserModel> RemainingSessions { get; set; }

        [JsonProperty("PreviousSessions", NullValueHandling = NullValueHandling.Ignore)]
        public List<SessionUserModel> PreviousSessions { get; set; }

        [JsonProperty("UpcomingSessions", NullValueHandling = NullValueHandling.Ignore)]
        public List<SessionUserModel> UpcomingSessions { get; set; }
    }
}
