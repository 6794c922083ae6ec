/*
 * Registers a customer already validated for registration under a chosen username and password,
 * then logs them in straight away. RegisterCustomer sends the request through ApiService and, on
 * success, saves the credentials to Preferences and SecureStorage. checkLogin then reads those
 * saved credentials back, so it must run after they are written. ShowLoading shows the overlay
 * around each network call. A successful login replaces MainPage with a new AppShell; otherwise
 * navigation pops to the root page.
 */
using System;
using System.Threading.Tasks;
using PellaVik.ResponseModels;
using PellaVik.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PellaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegisterPage : ContentPage
    {
        /// <summary>
        /// The second constructor replaces this with the customer it is given. With the
        /// parameterless constructor it stays empty, so CustomerId is null and registration sends
        /// -1.
        /// </summary>
        ValidateCustomerForRegistrationModel customerDetail = new ValidateCustomerForRegistrationModel();

        public RegisterPage()
        {
            InitializeComponent();
            Shell.SetTabBarIsVisible(this, false);
            Shell.SetNavBarIsVisible(this, false);
        }

        public RegisterPage(ValidateCustomerForRegistrationModel customer)
        {
            InitializeComponent();
            SetLabels();
            customerDetail = customer;
            lblCustomerName.Text = customerDetail.CustomerName;
            Shell.SetTabBarIsVisible(this, false);
            Shell.SetNavBarIsVisible(this, false);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Hiding the bars here repeats it on every appearance, not only at construction.
            Shell.SetTabBarIsVisible(this, false);
            Shell.SetNavBarIsVisible(this, false);
        }

        async void btnSubmit_Clicked(object sender, EventArgs e)
        {
            await RegisterCustomer();
        }
        async void btnBack_Clicked(object sender, EventArgs e)
        {
            await Shell.Current.Navigation.PopAsync();
        }

        public async Task<bool> RegisterCustomer()
        {
            try
            {
                // If either entry's Text is null, Trim throws and the catch below shows the
                // exception message.
                var username = txtUsername.Text.Trim();
                var password = txtPassword.Text.Trim();

                ShowLoading(true);
                var apiService = new ApiService();
                // A missing CustomerId is sent as -1.
                var response = await apiService.RegisterMember(customerDetail.CustomerId ?? -1, username, password);
                ShowLoading(false);

                if (response != null)
                {
                    if (response.Success == true)
                    {
                        Preferences.Set("Username", username);
                        await SecureStorage.SetAsync("Password", password);
                        await Application.Current.MainPage.DisplayAlert("", response.Message, "Ok");
                        // checkLogin is async void and not awaited, so RegisterCustomer returns
                        // while the login is still running.
                        checkLogin();
                    }
                    else
                    {
                        await Application.Current.MainPage.DisplayAlert("", response.Message, "Ok");
                    }
                }
                else
                {
                    await Application.Current.MainPage.DisplayAlert("", "Error Occured", "Ok");
                }
                // This path and the catch both end with true, so the result does not say whether
                // registration succeeded.
                return true;
            }
            catch (Exception ex)
            {
                // The exception may come after ShowLoading(true), so the overlay is hidden here as
                // well.
                ShowLoading(false);
                await Application.Current.MainPage.DisplayAlert("", ex.Message, "Ok");
            }
            return true;
        }

        public void ShowLoading(bool value)
        {
            LoadingForm.IsVisible = value;
            LoadingActivityIndicator.IsEnabled = value;
            LoadingActivityIndicator.IsRunning = value;
            LoadingActivityIndicator.IsVisible = value;
        }

        public void SetLabels()
        {
            Shell.SetTabBarIsVisible(this, false);
            Shell.SetNavBarIsVisible(this, false);
        }

        public async void checkLogin()
        {
            ShowLoading(true);
            ApiService apiService = new ApiService();
            // Uses the credentials RegisterCustomer just saved, with an empty username if none is
            // stored.
            var loggedIn = await apiService.LoginDashboardAsync(Preferences.Get("Username", ""), await SecureStorage.GetAsync("Password"));
            ShowLoading(false);
            if (loggedIn == true)
            {
                // The new shell reads the flyout header from Preferences, so the new member's
                // name and e-mail are stored before it is made.
                var customerInfo = (await apiService.GetDashboardAsync()).DashboardModel.CustomerDetail;
                Preferences.Set("CustomerName", customerInfo.FirstName + " " + customerInfo.LastName);
                Preferences.Set("CustomerEmail", customerInfo.Email);
                Application.Current.MainPage = new AppShell();
            }
            else
            {
                // After a failed login the navigation stack returns to its root page.
                await Shell.Current.Navigation.PopToRootAsync();
            }
        }
    }
}
