using System;
using Microsoft.AspNetCore.Builder;
using PellaVik.ClubStandIn;
using PellaVik.Device;

namespace PellaVik.Tests
{
    // The server stand-in on a free loopback port with fresh seeded state, and the app started on
    // the device stand-in pointed at it.
    public sealed class Club : IDisposable
    {
        public readonly WebApplication Server;
        public readonly Phone Phone = new Phone();
        public readonly string BaseUrl;

        public Club(string seedPath = null)
        {
            Server = ClubServer.Create("http://127.0.0.1:0", seedPath);
            Server.StartAsync().GetAwaiter().GetResult();
            BaseUrl = ClubServer.BaseUrl(Server);
        }

        public string Start(bool keepStorage = false) => Phone.Start(BaseUrl, keepStorage);

        // Starts the app and logs in through the Login page; returns the Dashboard's screen.
        public string LogIn(string userName = "member1", string password = "Password1")
        {
            Start();
            Phone.Type("txtUserName", userName);
            Phone.Type("txtPassword", password);
            return Phone.Tap("btnLogin");
        }

        public void Dispose()
        {
            Phone.Dispose();
            Server.DisposeAsync().AsTask().GetAwaiter().GetResult();
        }
    }
}
