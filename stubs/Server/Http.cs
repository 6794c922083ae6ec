// Stands in for the club's REST server (a stand-in, not the real server): request bodies,
// bearer tokens, the {Success, Message, Result} envelope and the JSON date format.
using System.Globalization;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace PellaVik.ClubStandIn;

static class Json
{
    public static readonly JsonSerializerOptions Options = new()
    {
        PropertyNamingPolicy = null, // names exactly as written (the app's [JsonProperty] names)
        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        Converters = { new LocalDateTimeConverter() },
    };

    /// <summary>Times go out as local <c>yyyy-MM-ddTHH:mm:ss</c>, with no zone.</summary>
    sealed class LocalDateTimeConverter : JsonConverter<DateTime>
    {
        public override DateTime Read(ref Utf8JsonReader reader, Type type, JsonSerializerOptions options)
            => DateTime.Parse(reader.GetString()!, CultureInfo.InvariantCulture);
        public override void Write(Utf8JsonWriter writer, DateTime value, JsonSerializerOptions options)
            => writer.WriteStringValue(value.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture));
    }
}

static class Reply
{
    public static IResult Ok(object? result, string message = "") =>
        Results.Json(new { Success = true, Message = message, Result = result }, Json.Options);

    public static IResult Fail(string message, object? result = null) =>
        Results.Json(new { Success = false, Message = message, Result = result }, Json.Options);

    /// <summary>Reply of the check-in calls: Result {IsCompleted, ErrorMessage}, the text the app shows either way.</summary>
    public static IResult Procedure(bool done, string message) =>
        Results.Json(new { Success = done, Message = message, Result = new { IsCompleted = done, ErrorMessage = message } }, Json.Options);

    public static IResult Status(int status, object body) => Results.Json(body, Json.Options, statusCode: status);

    public static string When(DateTime t) => t.ToString("ddd dd MMM yyyy hh:mm tt", CultureInfo.InvariantCulture);
    public static string Day(DateTime t) => t.ToString("ddd dd MMM yyyy", CultureInfo.InvariantCulture);
    public static string Time(DateTime t) => t.ToString("hh:mm tt", CultureInfo.InvariantCulture);
}

/// <summary>A JSON object body (or form) read leniently: keys in any case, numbers sent as strings or numbers.</summary>
sealed class Body
{
    readonly Dictionary<string, string?> values = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>The body, an empty one when nothing was sent, or null when it is not a JSON object.</summary>
    public static async Task<Body?> ReadAsync(HttpRequest request)
    {
        var body = new Body();
        if (request.HasFormContentType)
        {
            foreach (var (key, value) in await request.ReadFormAsync()) body.values[key] = value.ToString();
            return body;
        }
        using var reader = new StreamReader(request.Body);
        var text = await reader.ReadToEndAsync();
        if (string.IsNullOrWhiteSpace(text)) return body;
        try
        {
            using var doc = JsonDocument.Parse(text);
            if (doc.RootElement.ValueKind != JsonValueKind.Object) return null;
            foreach (var p in doc.RootElement.EnumerateObject())
                body.values[p.Name] = p.Value.ValueKind switch
                {
                    JsonValueKind.String => p.Value.GetString(),
                    JsonValueKind.Number or JsonValueKind.True or JsonValueKind.False => p.Value.GetRawText(),
                    _ => null,
                };
            return body;
        }
        catch (JsonException) { return null; }
    }

    public string Str(string key) => (values.TryGetValue(key, out var v) ? v : null)?.Trim() ?? "";

    public decimal? Dec(string key) =>
        decimal.TryParse(Str(key), NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : null;

    public long? Long(string key) => Dec(key) is decimal d && d == decimal.Truncate(d) && Math.Abs(d) <= long.MaxValue ? (long)d : null;

    /// <summary>A date or date-time; one with a zone is turned into local time.</summary>
    public DateTime? Date(string key)
    {
        if (!DateTime.TryParse(Str(key), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var d)) return null;
        if (d.Kind == DateTimeKind.Utc) d = d.ToLocalTime();
        return DateTime.SpecifyKind(d, DateTimeKind.Unspecified);
    }
}

/// <summary>One request: the state, its body and (on protected calls) the member its token was issued to.</summary>
sealed class Call(ClubState state, Body body, Member? member)
{
    public ClubState State { get; } = state;
    public Body Body { get; } = body;
    public Member Me => member ?? throw new InvalidOperationException("not a protected call");
    public DateTime Now { get; } = ClubState.Now;

    /// <summary>
    /// The app sends the customer id it keeps from the dashboard; the token decides who the member is.
    /// An id that is sent and names someone else is refused (missing, empty or -1 means "me").
    /// </summary>
    public IResult? OtherMember(string key = "customerId") => OtherMemberMessage(key) is string m ? Reply.Fail(m) : null;

    public string? OtherMemberMessage(string key = "customerId")
    {
        var id = Body.Long(key);
        if (id is null or <= 0 || id == Me.CustomerId) return null;
        return $"The {key} {id} does not belong to the signed-in member.";
    }
}

static class Routes
{
    const string Denied = "Authorization has been denied for this request.";

    /// <summary>Maps one POST endpoint. Protected ones need "Authorization: Bearer token" with a live token.</summary>
    public static void Post(WebApplication app, ClubState state, string path, bool protect, Func<Call, IResult> handler) =>
        app.MapPost(path, async (HttpContext http) =>
        {
            var body = await Body.ReadAsync(http.Request);
            lock (state)
            {
                Member? member = null;
                if (protect)
                {
                    member = Authenticate(state, http.Request.Headers.Authorization.ToString());
                    if (member == null)
                    {
                        http.Response.Headers.WWWAuthenticate = "Bearer";
                        return Reply.Status(StatusCodes.Status401Unauthorized, new { Message = Denied });
                    }
                }
                if (body == null) return Reply.Status(StatusCodes.Status400BadRequest, new { Message = "The request is invalid." });
                return handler(new Call(state, body, member));
            }
        });

    static Member? Authenticate(ClubState state, string header)
    {
        const string scheme = "Bearer ";
        if (!header.StartsWith(scheme, StringComparison.OrdinalIgnoreCase)) return null;
        var token = header[scheme.Length..].Trim();
        if (!state.Tokens.TryGetValue(token, out var t)) return null;
        if (t.ExpiresUtc <= DateTime.UtcNow) { state.Tokens.Remove(token); return null; }
        return state.MemberById(t.CustomerId);
    }
}
