// Stands in for the club's REST server (a stand-in for tests and local runs, not the real server).
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;

namespace PellaVik.ClubStandIn;

/// <summary>
/// Builds the stand-in server. Each created app has its own freshly seeded state, so tests can run
/// one per test: <c>var app = ClubServer.Create("http://127.0.0.1:0"); await app.StartAsync();
/// var baseUrl = ClubServer.BaseUrl(app);</c> and <c>await app.DisposeAsync()</c> at the end.
/// </summary>
public static class ClubServer
{
    public const string DefaultUrl = "http://127.0.0.1:5080";

    /// <param name="url">Where to listen; port 0 picks a free port (read it with <see cref="BaseUrl"/> after start).</param>
    /// <param name="seedPath">Another seed file; by default seed.json beside the server.</param>
    public static WebApplication Create(string url = DefaultUrl, string? seedPath = null)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions
        {
            Args = ["--hostBuilder:reloadConfigOnChange=false"], // no file watchers: many instances may run in one test process
            ContentRootPath = AppContext.BaseDirectory,
        });
        builder.WebHost.UseUrls(url);
        builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);

        var app = builder.Build();
        var state = ClubState.Load(seedPath);
        AccountEndpoints.Map(app, state);
        SessionEndpoints.Map(app, state);
        ClubEndpoints.Map(app, state);
        return app;
    }

    /// <summary>The address the started app listens on, e.g. http://127.0.0.1:54321 (no trailing slash).</summary>
    public static string BaseUrl(WebApplication app) =>
        app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>()!.Addresses.First().TrimEnd('/');
}
