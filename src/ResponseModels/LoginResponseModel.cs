/*
 * Maps a token endpoint reply with snake_case and dot-prefixed keys onto properties, none of which
 * ignore nulls. ExpiresIn and RefreshToken are non-nullable, so a null value or a non-GUID
 * refresh_token makes deserialization fail, while the issued and expires times stay unparsed
 * strings.
 */
using System;
using Newtonsoft.Json;

namespace PellaVik.ResponseModels
{
    public class LoginResponseModel
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("token_type")]
        public string TokenType { get; set; }

        [JsonProperty("expires_in")]
        public long ExpiresIn { get; set; }

        [JsonProperty("refresh_token")]
        public Guid RefreshToken { get; set; }

        [JsonProperty("userName")]
        public string UserName { get; set; }

        [JsonProperty(".issued")]
        public string Issued { get; set; }

        [JsonProperty(".expires")]
        public string Expires { get; set; }
    }
}
