// Stand-in for the phone's platform layer of Xamarin.Essentials: the NuGet package's netstandard
// build throws NotImplementedInReferenceAssemblyException for these. Only the members the app
// calls, as a phone with a network and no other app installed answers them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        static readonly FileStore store = new FileStore("preferences.json");

        public static string Get(string key, string defaultValue) => store.Get(key) ?? defaultValue;

        public static void Set(string key, string value) => store.Set(key, value);

        public static void Remove(string key) => store.Remove(key);

        public static void Clear() => store.Clear();
    }

    // The phone keeps these encrypted with a key from its keystore; this device has no keystore, so
    // they are kept in a file of their own, apart from the preferences.
    public static class SecureStorage
    {
        static readonly FileStore store = new FileStore("securestorage.json");

        public static Task<string> GetAsync(string key) => Task.FromResult(store.Get(key));

        public static Task SetAsync(string key, string value)
        {
            store.Set(key, value);
            return Task.CompletedTask;
        }

        public static bool Remove(string key) => store.Remove(key);

        public static void RemoveAll() => store.Clear();
    }

    // One file in the user's local application data folder, as a phone keeps them in the app's
    // storage: read when first used, written when a value changes.
    sealed class FileStore
    {
        readonly string path;
        readonly object gate = new object();
        Dictionary<string, string> values;

        public FileStore(string fileName)
        {
            path = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
                "PellaVik", fileName);
        }

        Dictionary<string, string> Values => values ?? (values = File.Exists(path)
            ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path))
            : new Dictionary<string, string>());

        void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonConvert.SerializeObject(values));
        }

        public string Get(string key)
        {
            lock (gate)
                return Values.TryGetValue(key, out var value) ? value : null;
        }

        public void Set(string key, string value)
        {
            lock (gate)
            {
                if (value == null)
                    Values.Remove(key);
                else
                    Values[key] = value;
                Save();
            }
        }

        public bool Remove(string key)
        {
            lock (gate)
            {
                if (!Values.Remove(key))
                    return false;
                Save();
                return true;
            }
        }

        public void Clear()
        {
            lock (gate)
            {
                values = new Dictionary<string, string>();
                Save();
            }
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
