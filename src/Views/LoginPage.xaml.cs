/*
 * Signs a member in against the dashboard API, stores the member's and the assigned staff member's
 * details in Preferences, and then moves on to the main app. After a successful login it either
 * raises LoginSucceeded after popping to the navigation root or replaces the main page with a new
 * AppShell. On construction it applies the labels for the stored language. When a token is stored,
 * it also retries the login with the saved username and the password from SecureStorage, hiding
 * the form while that runs. ShowLoading brackets each network call, and ErrorHandling picks
 * between an offline message and the exception text.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;
using PellaVik.ResponseModels;
using PellaVik.Services;
using System.Net;
using Xamarin.Essentials;

namespace PellaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        /// <summary>
        /// When a handler is attached, a successful manual login pops to the navigation root and
        /// raises this event instead of installing a new AppShell.
        /// </summary>
        public event EventHandler LoginSucceeded;
        public LoginPage()
        {
            InitializeComponent();
            TapGestureRecognizer tapGestureRecognizerLanguage = new TapGestureRecognizer();
            tapGestureRecognizerLanguage.Tapped += (s, e) =>
            {
                if (Preferences.Get("LanguageSelected", "en") == "en")
                {
                    
                    Preferences.Set("LanguageSelected", "ar");
                }
                else
                {
                    Preferences.Set("LanguageSelected", "en");
                }
                SetLabels();
            };
            SetLabels();
            // Not awaited, so the constructor finishes while the stored-credential login is still
            // running, and the page may be replaced by AppShell afterwards.
            checkLogin();
            Shell.SetTabBarIsVisible(this, false);
            Shell.SetNavBarIsVisible(this, false);
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            
            Shell.SetTabBarIsVisible(this, false);
            Shell.SetNavBarIsVisible(this, false);         

        }
        /// <summary>
        /// A false login response counts as rejected credentials and shows an alert. Exceptions
        /// from the login call or from navigation clear the overlay and go to ErrorHandling.
        /// </summary>
        private async void OnLogin_Clicked(object sender, EventArgs e)
        {
            try
            {
                ShowLoading(true);
                ApiService service = new ApiService();
                bool loginResponse = await service.LoginDashboardAsync(txtUserName.Text, txtPassword.Text);
                ShowLoading(false);
                if (loginResponse)
                {
                    App.IsLoggedIn = true;
                    // Runs before navigation so the stored member and trainer details are in place
                    // when the next page reads them; when they could not be loaded, the member
                    // stays on this page.
                    if (!await GetInitialData())
                        return;
                    // With a subscriber, the stack is popped to root before the event fires, so
                    // handlers run with the stack at root. Without one, the whole shell is
                    // rebuilt.
                    if(LoginSucceeded!=null)
                    {
                        await Navigation.PopToRootAsync();
                        LoginSucceeded(this, EventArgs.Empty);
                    }
                    else
                    {
                        App.Current.MainPage = new AppShell();
                    }
                }
                else
                {
                    await App.Current.MainPage.DisplayAlert("", "Invalid username or password", "Ok");
                }
            }
            catch (Exception ex)
            {
                ShowLoading(false);
                ErrorHandling(ex);
            }
        }
        /// <summary>
        /// Any non-empty Token preference is treated as an earlier session, and the saved
        /// credentials are sent again. On success the shell replaces the page without calling
        /// GetInitialData, so it works from the details cached by an earlier login. With no token,
        /// only the bars are hidden.
        /// </summary>
        public async void checkLogin()
        {
            if (Preferences.Get("Token", "") != "")
            {
                // The form stays hidden during the automatic attempt and is shown again only if
                // that attempt is rejected.
                layoutRelativeContainer.IsVisible = false;
                ApiService service = new ApiService();
                bool loginResponse = await service.LoginDashboardAsync(Preferences.Get("Username", ""), await SecureStorage.GetAsync("Password"));
                
                if (loginResponse)
                {
                    App.Current.MainPage = new AppShell();
                }
                else
                {
                    layoutRelativeContainer.IsVisible = true;
                }
            }
            Shell.SetTabBarIsVisible(this, false);
            Shell.SetNavBarIsVisible(this, false);
        }
        /// <summary>
        /// Returns true after any call that does not throw, even when the dashboard is null; in
        /// that case no preference is written. Returns false only after an exception, whose message
        /// is shown as an alert.
        /// </summary>
        public async Task<bool> GetInitialData()
        {
            try
            {
                ShowLoading(true);
                ApiService service = new ApiService();
                var dashboardModel = await service.GetDashboardAsync();
                ShowLoading(false);
                if (dashboardModel != null)
                {
                    var customerDetails = dashboardModel.DashboardModel.CustomerDetail;
                    // First and last names are joined with one space, so "Sam" and "Lee" are
                    // stored as "Sam Lee".
                    Preferences.Set("CustomerName", customerDetails.FirstName + " " + customerDetails.LastName);
                    Preferences.Set("MembershipNo", customerDetails.MembershipNo);
                    Preferences.Set("PlanName", customerDetails.PlanDescription);
                    Preferences.Set("EndDate", customerDetails.EndDate.ToString()??"");
                    Preferences.Set("CustomerEmail", customerDetails.Email);
                    Preferences.Set("CustomerId", customerDetails.CustomerId.ToString()??"");
                    Preferences.Set("HomeClubId", customerDetails.HomeClubId.ToString() ?? "");
                    Preferences.Set("HomeClubName", customerDetails.HomeClubName ?? "");
                    Preferences.Set("MemberProfileImagePath", customerDetails.ProfileImagePath);

                    var hostEmployee = dashboardModel.DashboardModel.EmployeeProfile;
                    // With no employee profile, the host values are reset to empty strings so
                    // values from an earlier member don't remain.
                    if (hostEmployee != null)
                    {
                        Preferences.Set("HostName", hostEmployee.FirstName + " " + hostEmployee.LastName);
                        Preferences.Set("HostEmail", hostEmployee.CommunicationEmail);
                        // Country code and number are joined with a space, so "44" and "12345"
                        // become "44 12345".
                        Preferences.Set("HostMobile", hostEmployee.CountryCode + " " + hostEmployee.MobileNo);
                        Preferences.Set("HostImage", hostEmployee.EmployeeImage);
                    }
                    else
                    {
                        Preferences.Set("HostName", "");
                        Preferences.Set("HostEmail", "");
                        Preferences.Set("HostMobile", "");
                        Preferences.Set("HostImage", "");
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                ShowLoading(false);
                await App.Current.MainPage.DisplayAlert("", ex.Message, "Ok");
            }

            return false;
        }
        /// <summary>
        /// Opens the password reset page modally on top of this page.
        /// </summary>
        private void OnForgotPassword_Clicked(object sender, EventArgs e)
        {
            Navigation.PushModalAsync(new ForgotPasswordPage());
        }

        /// <summary>
        /// The overlay form and the activity indicator are switched together, so one flag controls
        /// both visibility and spinning.
        /// </summary>
        public void ShowLoading(bool value)
        {
            LoadingForm.IsVisible = value;
            LoadingActivityIndicator.IsEnabled = value;
            LoadingActivityIndicator.IsRunning = value;
            LoadingActivityIndicator.IsVisible = value;
        }
        /// <summary>
        /// Rewrites each text on the page from LanguageUtility and sets FlowDirection for the whole
        /// page, so it can be called again whenever the language preference changes.
        /// </summary>
        public void SetLabels()
        {
            // Any stored value other than "en" selects the Arabic labels and right-to-left
            // layout.
            if (Preferences.Get("LanguageSelected", "en") != "en")
            {

                FlowDirection = FlowDirection.RightToLeft;
                lblLogin.Text = LanguageUtility.Login_ar;
                txtUserName.Placeholder = LanguageUtility.Username_ar;
                txtPassword.Placeholder = LanguageUtility.Password_ar;
                btnLogin.Text = LanguageUtility.Login_ar;
                btnForgotPassword.Text = LanguageUtility.ForgotPassword_ar;
            }
            else
            {
                FlowDirection = FlowDirection.LeftToRight;
                lblLogin.Text = LanguageUtility.Login_en;
                txtUserName.Placeholder = LanguageUtility.Username_en;
                txtPassword.Placeholder = LanguageUtility.Password_en;
                btnLogin.Text = LanguageUtility.Login_en;
                btnForgotPassword.Text = LanguageUtility.ForgotPassword_en;
            }
            Shell.SetTabBarIsVisible(this, false);
            Shell.SetNavBarIsVisible(this, false);
        }
        /// <summary>
        /// Pushes onto Shell.Current's navigation stack rather than this page's own Navigation.
        /// </summary>
        async void btnRegister_Clicked(object sender, EventArgs e)
        {
            await Shell.Current.Navigation.PushAsync(new RegisterValidationPage());

        }
        /// <summary>
        /// Checks connectivity at the moment of the error. Anything short of full Internet access
        /// (None, Local, ConstrainedInternet or Unknown) shows the generic offline message instead
        /// of the exception text.
        /// </summary>
        public async void ErrorHandling(Exception ex)
        {
            var networkAccess = Connectivity.NetworkAccess;
            if (networkAccess != NetworkAccess.Internet)
                await App.Current.MainPage.DisplayAlert("", "No internet access", "Ok");
            else
                await App.Current.MainPage.DisplayAlert("", ex.Message, "Ok");
        }
    }
}
