/*
 * Wraps a customer goal-setting reply in three levels: the Success, Message and Result envelope, a
 * GoalSettingModel holding one GoalSetting, and the goal values themselves. Any level may be null
 * when its key is missing, so callers check each level before reading deeper.
 */
using Newtonsoft.Json;

namespace PellaVik.ResponseModels
{
    public class GoalSettingResponseModel
    {
        [JsonProperty("Success", NullValueHandling = NullValueHandling.Ignore)]
        public bool? Success { get; set; }

        [JsonProperty("Message", NullValueHandling = NullValueHandling.Ignore)]
        public string Message { get; set; }

        [JsonProperty("Result", NullValueHandling = NullValueHandling.Ignore)]
        public GoalSettingModel Result { get; set; }
    }

    public class GoalSettingModel
    {
        [JsonProperty("GoalSetting", NullValueHandling = NullValueHandling.Ignore)]
        public GoalSetting GoalSetting { get; set; }
    }

    public class GoalSetting
    {
        [JsonProperty("CustomerGoalSettingId", NullValueHandling = NullValueHandling.Ignore)]
        public long? CustomerGoalSettingId { get; set; }

        /// <summary>
        /// Target visits and both weights are whole numbers of type long?, and each one is null
        /// when it is not sent.
        /// </summary>
        [JsonProperty("TargetVisitPerMonth", NullValueHandling = NullValueHandling.Ignore)]
        public long? TargetVisitPerMonth { get; set; }

        [JsonProperty("CurrentWeight", NullValueHandling = NullValueHandling.Ignore)]
        public long? CurrentWeight { get; set; }

        [JsonProperty("TargetWeight", NullValueHandling = NullValueHandling.Ignore)]
        public long? TargetWeight { get; set; }
    }
}
