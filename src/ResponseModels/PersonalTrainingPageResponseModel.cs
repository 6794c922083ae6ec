/*
 * Shapes a personal-training page reply with the same layout as the group-class page: an envelope
 * whose Result holds a trainer list and remaining, previous and upcoming SessionUserModel lists.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PellaVik.ResponseModels
{
    public class PersonalTrainingPageResponseModel
    {
        [JsonProperty("Success", NullValueHandling = NullValueHandling.Ignore)]
        public bool? Success { get; set; }

        [JsonProperty("Message", NullValueHandling = NullValueHandling.Ignore)]
        public string Message { get; set; }

        [JsonProperty("Result", NullValueHandling = NullValueHandling.Ignore)]
        public PersonalTrainingPageModel PersonalTrainingPageModel { get; set; }
    }

    public class PersonalTrainingPageModel
    {
        /// <summary>
        /// TrainerList alone omits NullValueHandling, so when unset it is serialized as an explicit
        /// null, while the unset session lists are left out.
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
