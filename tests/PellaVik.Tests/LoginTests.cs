/*
 * Starts the app with no server address and no stored token, and expects the login page with empty
 * fields and its button.
 */
using PellaVik.Device;
using Xunit;

namespace PellaVik.Tests
{
    public class LoginTests
    {
        [Fact]
        public void A_member_without_a_stored_token_sees_the_login_form()
        {
            using (var phone = new Phone())
            {
                string screen = phone.Start();

                Assert.Equal("LoginPage", phone.Page.GetType().Name);
                Assert.Contains("txtUserName: [Username]", screen);
                Assert.Contains("txtPassword: [Password]", screen);
                Assert.Contains("Button btnLogin: Login", screen);
            }
        }
    }
}
