/*
 * Checks a customer's membership number and mobile number with the API and, on success, opens the
 * registration page with the returned customer details; otherwise it shows the server message or a
 * generic error. A loading overlay covers the page while the request runs. The Shell tab bar and
 * navigation bar are hidden when the page is built and again each time it appears.
 */
using PellaVik.ResponseModels;
using PellaVik.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PellaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegisterValidationPage : ContentPage
    {
        public RegisterValidationPage ()
		{
			InitializeComponent ();
            SetLabels();
            Shell.SetTabBarIsVisible(this, false);
            Shell.SetNavBarIsVisible(this, false);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Applies the hidden bars again each time the page becomes visible, including when
            // returning from a pushed page.
            Shell.SetTabBarIsVisible(this, false);
            Shell.SetNavBarIsVisible(this, false);
        }

        /// <summary>
        /// Returns true on every path, including after an exception, so the result does not report
        /// whether validation passed.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> ValidateCustomerForRegistration()
        {
            try
            {
                ShowLoading(true);
                ApiService apiService = new ApiService();
                ValidateCustomerForRegistrationResponse validationResponse = await apiService.ValidateCustomerForRegistration(txtMembershipNo.Text, txtMobileNo.Text);
                ShowLoading(false);
                if (validationResponse != null)
                {
                    if(validationResponse.Success == true)
                    {
                        await Shell.Current.Navigation.PushAsync(new RegisterPage(validationResponse.CustomerDetail));
                    }
                    else {
                        await App.Current.MainPage.DisplayAlert("", validationResponse.Message, "Ok");
                    }
                    
                }
                else
                {
                    await App.Current.MainPage.DisplayAlert("", "Error occured", "Ok");
                }
                return true;

            }
            catch (System.Exception ex)
            {
                // The overlay is hidden here as well, because an exception from the API call skips
                // the earlier ShowLoading(false).
                ShowLoading(false);
                await App.Current.MainPage.DisplayAlert("", ex.Message, "Ok");
            }
            return true;
        }

        /// <summary>
        /// Shows and hides the overlay and spinner together from one flag.
        /// </summary>
        public void ShowLoading(bool value)
        {
            LoadingForm.IsVisible = value;
            LoadingActivityIndicator.IsEnabled = value;
            LoadingActivityIndicator.IsRunning = value;
            LoadingActivityIndicator.IsVisible = value;
        }

        /// <summary>
        /// Only hides the bars, the same as the constructor does.
        /// </summary>
        public void SetLabels()
        {
            Shell.SetTabBarIsVisible(this, false);
            Shell.SetNavBarIsVisible(this, false);
        }

        private async void btnSubmit_Clicked(object sender, System.EventArgs e)
        {
            await ValidateCustomerForRegistration();
        }

        private async void btnBack_Clicked(object sender, System.EventArgs e)
        {
            await Shell.Current.Navigation.PopAsync();
        }
    }
}
