using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

// Xamarin.Forms keeps static state (Application.Current, the platform services, MessagingCenter):
// one app on one device at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PellaVik.Tests
{
    static class TestStorage
    {
        // The tests' Preferences file under the temp folder, apart from the device's own.
        [ModuleInitializer]
        internal static void KeepApart() =>
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "PellaVik.Tests"));
    }
}
