/*
 * Runs the first password-recovery step. The entered email and mobile number are checked through
 * ApiService. On success both are saved to Preferences and the reset page is pushed modally. A
 * loading overlay covers the call, and the Shell tab and nav bars are kept hidden throughout.
 */
using PellaVik.Services;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PellaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ForgotPasswordPage : ContentPage
    {
        public ForgotPasswordPage()
        {
            InitializeComponent();
            Shell.SetTabBarIsVisible(this, false);
            Shell.SetNavBarIsVisible(this, false);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Hiding is repeated here because OnAppearing runs each time the page is shown, not
            // only once like the constructor.
            Shell.SetTabBarIsVisible(this, false);
            Shell.SetNavBarIsVisible(this, false);
        }

        private void OnBack_Clicked(object sender, EventArgs e)
        {
            App.IsLoggedIn = false;
            Navigation.PopModalAsync();
        }

        private async void OnRecover_Clicked(object sender, EventArgs e)
        {
            ShowLoading(true);
            ApiService apiService = new ApiService();
            var response = await apiService.ForgotPasswrodValidateUsernameAndMobile(txtRegisteredEmail.Text, txtRegisteredMobileNo.Text);
            ShowLoading(false);
            // ShowLoading(false) has just made the tab bar visible, so it is hidden again.
            Shell.SetTabBarIsVisible(this, false);
            // A null response gets a generic alert, and a failed response shows the server's own
            // message.
            if (response != null)
            {
                if (response.Success == true)
                {
                    // Both values are kept under these keys before the reset page opens.
                    Preferences.Set("RegisteredEmail", txtRegisteredEmail.Text);
                    Preferences.Set("RegisteredMobile", txtRegisteredMobileNo.Text);
                    await Navigation.PushModalAsync(new ForgotPasswordResetPage());
                }
                else
                {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("", response.Message, "Ok");

                }
            }
            else
            {
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("", "Error Occured", "Ok");
            }
            // Hidden again after the alert or the navigation, for the same reason as above.
            Shell.SetTabBarIsVisible(this, false);
        }

        public void ShowLoading(bool value)
        {
            // The tab bar's visibility is the inverse of the overlay, so turning loading off shows
            // it.
            Shell.SetTabBarIsVisible(this, !value);
            LoadingForm.IsVisible = value;
            LoadingActivityIndicator.IsEnabled = value;
            LoadingActivityIndicator.IsRunning = value;
            LoadingActivityIndicator.IsVisible = value;
        }
    }
}
