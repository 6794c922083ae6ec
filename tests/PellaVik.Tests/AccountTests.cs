using PellaVik.Device;
using Xunit;

namespace PellaVik.Tests
{
    public class AccountTests
    {
        [Fact]
        public void Logging_in_shows_the_members_dashboard_and_flyout_header()
        {
            using (var club = new Club())
            {
                string screen = club.LogIn();

                Assert.Equal("DashboardPage", club.Phone.Page.GetType().Name);
                Assert.Contains("Label: Layla Haddad", screen);
                Assert.Contains("Label: PV100101", screen);
                Assert.Contains("Label: Platinum 12 Months", screen);
                Assert.Contains("Label: Yusuf Aziz", screen);
                Assert.Contains("Label lblCustomerName: Layla Haddad", club.Phone.Flyout());
            }
        }
    }
}
