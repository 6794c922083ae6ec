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
                club.Start();
                club.Phone.Type("txtUserName", "member1");
                club.Phone.Type("txtPassword", "wrong-password");
                Assert.Contains("ALERT:  | Invalid username or password", club.Phone.Tap("btnLogin"));
                Assert.Equal("LoginPage", club.Phone.Page.GetType().Name);

                club.Phone.Type("txtPassword", "Password1");
                string screen = club.Phone.Tap("btnLogin");

                Assert.Equal("DashboardPage", club.Phone.Page.GetType().Name);
                Assert.Contains("Label: Layla Haddad", screen);
                Assert.Contains("Label: PV100101", screen);
                Assert.Contains("Label: Platinum 12 Months", screen);
                Assert.Contains("Label: " + System.DateTime.Today.AddDays(165).ToString("dd MMM yyyy", System.Globalization.CultureInfo.InvariantCulture), screen);
                Assert.Contains("Label: Yusuf Aziz", screen);
                Assert.Contains("Label: yusuf.aziz@pellavik.example", screen);
                Assert.Contains("CarouselView: 3 items", screen);
                string flyout = club.Phone.Flyout();
                Assert.Contains("Label lblCustomerName: Layla Haddad", flyout);
                Assert.Contains("Label lblCustomerEmail: layla.haddad@mail.example", flyout);
            }
        }

        [Fact]
        public void A_stored_token_signs_in_again_until_the_member_logs_out()
        {
            using (var club = new Club())
            {
                club.LogIn();
                Assert.Null(Xamarin.Essentials.Preferences.Get("Password", null));

                string screen = club.Start(keepStorage: true);
                Assert.Equal("DashboardPage", club.Phone.Page.GetType().Name);
                Assert.Contains("Label: Layla Haddad", screen);

                club.Phone.Menu("Logout");
                Assert.Equal("LoginPage", club.Phone.Page.GetType().Name);
                club.Start(keepStorage: true);
                Assert.Equal("LoginPage", club.Phone.Page.GetType().Name);
            }
        }

        [Fact]
        public void Starting_with_a_stored_token_while_the_club_cannot_be_reached_shows_the_error()
        {
            using (var club = new Club())
            {
                club.LogIn();
                club.Server.StopAsync().GetAwaiter().GetResult();

                string screen = club.Start(keepStorage: true);

                Assert.Contains("ALERT:", screen);
                Assert.DoesNotContain("EXCEPTION", screen);
            }
        }

        [Fact]
        public void The_dashboards_translations_replace_the_page_texts()
        {
            using (var club = new Club())
            {
                club.LogIn();

                Assert.Contains("lblTrainingSession: Training Sessions", club.Phone.Tap("Personal Training"));
            }
        }

        [Fact]
        public void Registering_validates_the_membership_then_logs_the_new_account_in()
        {
            using (var club = new Club())
            {
                club.Start();
                club.Phone.Tap("btnRegister");
                club.Phone.Type("txtMembershipNo", "PV999999");
                club.Phone.Type("txtMobileNo", "504567890");
                Assert.Contains("ALERT:  | No member found with membership number PV999999", club.Phone.Tap("btnSubmit"));
                club.Phone.Type("txtMembershipNo", "PV100101");
                club.Phone.Type("txtMobileNo", "501234567");
                Assert.Contains("ALERT:  | This membership already has an account.", club.Phone.Tap("btnSubmit"));

                club.Phone.Type("txtMembershipNo", "PV100104");
                club.Phone.Type("txtMobileNo", "504567890");
                Assert.Contains("lblCustomerName: Karim Nassar", club.Phone.Tap("btnSubmit"));
                club.Phone.Type("txtUsername", "karim");
                club.Phone.Type("txtPassword", "Karim2026x");
                club.Phone.Type("txtConfirmPassword", "Karim2026x");
                string screen = club.Phone.Tap("btnSubmit");

                Assert.Contains("ALERT:  | Your account has been created.", screen);
                Assert.Null(Xamarin.Essentials.Preferences.Get("Password", null));
                Assert.Equal("DashboardPage", club.Phone.Page.GetType().Name);
                Assert.Contains("Label: PV100104", screen);
                string flyout = club.Phone.Flyout();
                Assert.Contains("Label lblCustomerName: Karim Nassar", flyout);
                Assert.Contains("Label lblCustomerEmail: karim.nassar@mail.example", flyout);
            }
        }

        [Fact]
        public void Resetting_the_password_refuses_bad_ones_and_the_new_one_logs_in()
        {
            using (var club = new Club())
            {
                club.Start();
                club.Phone.Tap("btnForgotPassword");
                club.Phone.Type("txtRegisteredEmail", "member1");
                club.Phone.Type("txtRegisteredMobileNo", "501234567");
                club.Phone.Tap("Recover");
                club.Phone.Tap("Back");
                Assert.False(App.IsLoggedIn);
                club.Phone.Tap("Recover");
                Assert.Contains("ALERT:  | Password is required", club.Phone.Tap("Reset"));
                club.Phone.Type("txtPassword", "Short1");
                club.Phone.Type("txtConfirmPassword", "Short2");
                Assert.Contains("ALERT:  | Password and Confirm password not same", club.Phone.Tap("Reset"));
                club.Phone.Type("txtConfirmPassword", "Short1");
                Assert.Contains("ALERT:  | Password must be min 8 characters", club.Phone.Tap("Reset"));

                club.Phone.Type("txtPassword", "NewPass2026");
                club.Phone.Type("txtConfirmPassword", "NewPass2026");
                string screen = club.Phone.Tap("Reset");
                Assert.Contains("ALERT:  | Your password has been reset.", screen);
                Assert.DoesNotContain("EXCEPTION", screen);
                Assert.Equal("LoginPage", club.Phone.Page.GetType().Name);

                club.Phone.Type("txtUserName", "member1");
                club.Phone.Type("txtPassword", "Password1");
                Assert.Contains("Invalid username or password", club.Phone.Tap("btnLogin"));
                club.Phone.Type("txtPassword", "NewPass2026");
                club.Phone.Tap("btnLogin");
                Assert.Equal("DashboardPage", club.Phone.Page.GetType().Name);
            }
        }

        [Fact]
        public void The_access_card_shows_the_members_name_and_barcode()
        {
            using (var club = new Club())
            {
                club.LogIn();

                string screen = club.Phone.Tap("qr_code");

                Assert.Contains("Label lblCustomerName: Layla Haddad", screen);
                Assert.Contains("imgBarCode: barcode PV100101", screen);
            }
        }
    }
}
