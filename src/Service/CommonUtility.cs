using System;
using System.Globalization;

namespace PellaVik.Service
{
    public static class CommonUtility
    {
        // The club's server; the device stand-in's --api and the tests point it elsewhere.
        public static string BaseUrl { get; set; } = "http://127.0.0.1:5080";

        public static string GetDisplayDate(DateTime date)
        {
            return date.ToString("dd MMM yyyy", CultureInfo.InvariantCulture);
        }

        public static string GetDisplayDateTime(DateTime? dateTime)
        {
            return dateTime?.ToString("dd MMM yyyy hh:mm tt", CultureInfo.InvariantCulture) ?? "";
        }
    }
}
