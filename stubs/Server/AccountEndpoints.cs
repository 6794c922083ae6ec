// Stands in for the club's REST server (a stand-in, not the real server): sign-in, registration
// and password reset; none of these needs a token.
using System.Globalization;
using System.Security.Cryptography;

namespace PellaVik.ClubStandIn;

static class AccountEndpoints
{
    static readonly TimeSpan TokenLife = TimeSpan.FromDays(14);
    static readonly TimeSpan CheckLife = TimeSpan.FromMinutes(30); // a verification allows the next step this long

    public static void Map(WebApplication app, ClubState state)
    {
        Routes.Post(app, state, "/Token", false, Token);
        Routes.Post(app, state, "/api/Account/ValidateCustomerForRegistration", false, ValidateCustomerForRegistration);
        Routes.Post(app, state, "/api/Account/RegisterMember", false, RegisterMember);
        Routes.Post(app, state, "/api/Account/ValidateResetPassword", false, ValidateResetPassword);
        Routes.Post(app, state, "/api/Account/ResetPassword", false, ResetPassword);
    }

    static IResult Token(Call c)
    {
        if (!string.Equals(c.Body.Str("grant_type"), "password", StringComparison.Ordinal))
            return Reply.Status(400, new { error = "unsupported_grant_type" });
        var member = c.State.MemberByUserName(c.Body.Str("username"));
        if (member == null || member.Password != c.Body.Str("password"))
            return Reply.Status(400, new { error = "invalid_grant", error_description = "The user name or password is incorrect." });

        var token = Convert.ToBase64String(RandomNumberGenerator.GetBytes(48)).Replace('+', '-').Replace('/', '_').TrimEnd('=');
        var issued = DateTime.UtcNow;
        c.State.Tokens[token] = new Token(member.CustomerId, issued + TokenLife);
        return Results.Json(new Dictionary<string, object>
        {
            ["access_token"] = token,
            ["token_type"] = "bearer",
            ["expires_in"] = (long)TokenLife.TotalSeconds - 1,
            ["refresh_token"] = Guid.NewGuid().ToString(),
            ["userName"] = member.UserName!,
            [".issued"] = issued.ToString("R", CultureInfo.InvariantCulture),
            [".expires"] = (issued + TokenLife).ToString("R", CultureInfo.InvariantCulture),
        }, Json.Options);
    }

    static IResult ValidateCustomerForRegistration(Call c)
    {
        var number = c.Body.Str("membershipNo");
        var phone = c.Body.Str("phoneNo");
        if (number == "" || phone == "") return Reply.Fail("Please enter your membership number and mobile number.");
        var member = c.State.Members.FirstOrDefault(m => string.Equals(m.MembershipNo, number, StringComparison.OrdinalIgnoreCase));
        if (member == null) return Reply.Fail($"No member found with membership number {number}.");
        if (!SameMobile(member, phone)) return Reply.Fail("The mobile number does not match the one we have for this membership.");
        if (member.UserName != null) return Reply.Fail("This membership already has an account. Please log in, or reset your password.");

        c.State.RegistrationChecks[member.CustomerId] = c.Now + CheckLife;
        return Reply.Ok(new { IsCompleted = true, ErrorMessage = "", CustomerId = member.CustomerId, CustomerName = member.Name },
            $"Welcome {member.FirstName}, please choose a user name and password.");
    }

    static IResult RegisterMember(Call c)
    {
        var member = c.Body.Long("customerId") is long id ? c.State.MemberById(id) : null;
        if (member == null) return Reply.Fail("No member found for this registration. Please start again.");
        if (member.UserName != null) return Reply.Fail("This membership already has an account. Please log in, or reset your password.");
        if (!c.State.RegistrationChecks.TryGetValue(member.CustomerId, out var until) || until < c.Now)
            return Reply.Fail("Please verify your membership number and mobile number first.");

        var userName = c.Body.Str("userName");
        if (userName.Length < 3) return Reply.Fail("Please choose a user name of at least 3 characters.");
        if (c.State.MemberByUserName(userName) != null) return Reply.Fail($"The user name {userName} is already taken.");
        if (PasswordProblem(c.Body.Str("password")) is string problem) return Reply.Fail(problem);

        member.UserName = userName;
        member.Password = c.Body.Str("password");
        c.State.RegistrationChecks.Remove(member.CustomerId);
        return Reply.Ok(null, "Your account has been created. You can now log in.");
    }

    static IResult ValidateResetPassword(Call c)
    {
        var userName = c.Body.Str("username");
        var mobile = c.Body.Str("mobileNo");
        if (userName == "" || mobile == "") return Reply.Fail("Please enter your user name and registered mobile number.");
        var member = c.State.MemberByUserName(userName);
        if (member == null) return Reply.Fail($"No account found with user name {userName}.");
        if (!SameMobile(member, mobile)) return Reply.Fail("The mobile number does not match this account.");

        c.State.ResetChecks[member.UserName!] = c.Now + CheckLife;
        return Reply.Ok(null, "Please choose a new password.");
    }

    static IResult ResetPassword(Call c)
    {
        var member = c.State.MemberByUserName(c.Body.Str("username"));
        if (member == null) return Reply.Fail($"No account found with user name {c.Body.Str("username")}.");
        // The app sends an empty phoneNo and relies on the ValidateResetPassword just before;
        // a phoneNo that is sent must match.
        var phone = c.Body.Str("phoneNo");
        if (phone != "")
        {
            if (!SameMobile(member, phone)) return Reply.Fail("The mobile number does not match this account.");
        }
        else if (!c.State.ResetChecks.TryGetValue(member.UserName!, out var until) || until < c.Now)
            return Reply.Fail("Please verify your user name and mobile number first.");
        if (PasswordProblem(c.Body.Str("newPassword")) is string problem) return Reply.Fail(problem);

        member.Password = c.Body.Str("newPassword");
        c.State.ResetChecks.Remove(member.UserName!);
        return Reply.Ok(null, "Your password has been reset. Please log in with your new password.");
    }

    static string? PasswordProblem(string password) =>
        password.Length < 8 || !password.Any(char.IsLetter) || !password.Any(char.IsDigit)
            ? "The password must be at least 8 characters long and contain letters and digits."
            : null;

    /// <summary>Mobiles match on their digits, with or without the country code and leading zeros.</summary>
    internal static bool SameMobile(Member m, string given)
    {
        static string Digits(string s) => new string(s.Where(char.IsDigit).ToArray()).TrimStart('0');
        var g = Digits(given);
        return g != "" && (g == Digits(m.Mobile) || g == Digits(m.CountryCode + m.Mobile));
    }
}
