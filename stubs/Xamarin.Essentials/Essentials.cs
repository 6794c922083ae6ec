// Stand-in for the phone's platform layer of Xamarin.Essentials: the NuGet package's netstandard
// build throws NotImplementedInReferenceAssemblyException for these. Only the members the app
// calls, as a phone with a network and no other app installed answers them.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static string Get(string key, string defaultValue)
        {
            lock (values)
                return values.TryGetValue(key, out var value) ? value : defaultValue;
        }

        public static void Set(string key, string value)
        {
            lock (values)
            {
                if (value == null)
                    values.Remove(key);
                else
                    values[key] = value;
            }
        }

        public static void Remove(string key)
        {
            lock (values)
                values.Remove(key);
        }

        public static void Clear()
        {
            lock (values)
                values.Clear();
        }
    }

    public enum NetworkAccess
    {
        Unknown,
        None,
        Local,
        ConstrainedInternet,
        Internet
    }

    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess => NetworkAccess.Internet;
    }

    public struct DisplayInfo
    {
        public DisplayInfo(double width, double height, double density)
        {
            Width = width;
            Height = height;
            Density = density;
        }

        public double Width { get; }

        public double Height { get; }

        public double Density { get; }
    }

    public static class DeviceDisplay
    {
        // A 1080 x 2340 pixel phone screen at density 3 (360 x 780 device-independent units).
        public static DisplayInfo MainDisplayInfo => new DisplayInfo(1080, 2340, 3);
    }

    public static class Launcher
    {
        // No app on this device handles another app's link.
        public static Task<bool> TryOpenAsync(Uri uri) => Task.FromResult(false);
    }
}
