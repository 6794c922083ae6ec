/*
 * Resets a user's password from a page that hides the Shell tab bar throughout. When the page
 * appears it fills the email and mobile labels from stored preferences. The reset handler
 * validates the two password entries, sends the new password with the displayed email through
 * ApiService, and shows a loading overlay while waiting. On success it closes the stacked modal
 * pages; on failure it keeps the page open and shows a message.
 */
using System;
using PellaVik.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PellaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ForgotPasswordResetPage : ContentPage
    {
        public ForgotPasswordResetPage()
        {
            InitializeComponent();
            Shell.SetTabBarIsVisible(this, false);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Missing preferences default to an empty string, so the labels show nothing rather
            // than null.
            lblRegisteredEmail.Text = Preferences.Get("RegisteredEmail", "");
            lblRegisteredMobile.Text = Preferences.Get("RegisteredMobile", "");
        }

        private void OnBack_Clicked(object sender, System.EventArgs e)
        {
            // Clears the app-wide logged-in flag before closing this modal, so backing out leaves
            // the user logged out.
            App.IsLoggedIn = false;
            Navigation.PopModalAsync();
        }

        private async void OnReset_Clicked(object sender, EventArgs e)
        {
            // Checks run in order and the first failure alerts and returns; a value of spaces only
            // counts as filled in.
            if (txtPassword.Text == null || txtPassword.Text == "") {
                await Application.Current.MainPage.DisplayAlert("", "Password is required", "Ok");
                return;
            }

            if (txtConfirmPassword.Text == null || txtConfirmPassword.Text == "") {
                await Application.Current.MainPage.DisplayAlert("", "Confirm password is required", "Ok");
                return;
            }

            if (txtPassword.Text != txtConfirmPassword.Text)
            {
                await Application.Current.MainPage.DisplayAlert("", "Password and Confirm password not same", "Ok");
                return;
            }

            // Only the length is enforced here, so eight characters of any kind pass despite the
            // alert's wording.
            if (txtPassword.Text.Length < 8)
            {
                await Application.Current.MainPage.DisplayAlert("", "Password must be min 8 characters, With Upper case, Lower case and Special character ", "Ok");
                return;
            }

            ShowLoading(true);
            ApiService services = new ApiService();
            // The email sent is the label text from OnAppearing, not anything the user typed on
            // this page.
            var response = await services.UpdatePasswrod(lblRegisteredEmail.Text, txtPassword.Text);
            ShowLoading(false);
            Shell.SetTabBarIsVisible(this, false);
            // A null response gets a generic error, while Success false shows the server's
            // message; in both cases the page stays open for another try.
            if (response != null) {
                if (response.Success == true) {
                    await Application.Current.MainPage.DisplayAlert("", response.Message, "Ok");
                   
                       
                        // Closes two modal pages through the app's main page (backCount is 3,
                        // counter runs 1 and 2), then the page's own Navigation closes one more,
                        // so three modals are removed in all. Changing the recovery flow's depth
                        // means changing this count.
                        for (int backCount = 3, counter = 1; counter < backCount; counter++)
                        {
                            await Application.Current.MainPage.Navigation.PopModalAsync();
                        }
                
                    await Navigation.PopModalAsync();
                } else
                {
                    await Application.Current.MainPage.DisplayAlert("", response.Message, "Ok");
                }
            } else
            {
                await Application.Current.MainPage.DisplayAlert("", "Error Occured", "Ok");
            }
            // Hides the tab bar again after the dialogs and navigation above.
            Shell.SetTabBarIsVisible(this, false);

        }

        /// <summary>
        /// Passing true shows the overlay and running spinner and hides the tab bar; passing false
        /// reverses all of these.
        /// </summary>
        public void ShowLoading(bool value)
        {
            // The tab bar is shown again when loading ends, so OnReset_Clicked hides it once more.
            Shell.SetTabBarIsVisible(this, !value );
            LoadingForm.IsVisible = value;
            LoadingActivityIndicator.IsEnabled = value;
            LoadingActivityIndicator.IsRunning = value;
            LoadingActivityIndicator.IsVisible = value;
        }
    }
}
