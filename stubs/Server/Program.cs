// Stands in for the club's REST server (a stand-in for tests and local runs, not the real server).
// dotnet run --project stubs/Server [-- --urls http://127.0.0.1:5099]
namespace PellaVik.ClubStandIn;

public static class Program
{
    public static void Main(string[] args)
    {
        var url = ClubServer.DefaultUrl;
        for (var i = 0; i < args.Length; i++)
        {
            if (args[i] == "--urls" && i + 1 < args.Length) url = args[++i];
            else if (args[i].StartsWith("--urls=", StringComparison.Ordinal)) url = args[i]["--urls=".Length..];
        }
        ClubServer.Create(url).Run();
    }
}
