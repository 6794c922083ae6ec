using Xunit;

// Xamarin.Forms keeps static state (Application.Current, the platform services, MessagingCenter):
// one app on one device at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
