/*
 * Drives the member dashboard: each time it appears it sizes the image carousel and checks whether
 * a stored login is present. Without a token it opens the login page and loads data once that page
 * reports success; with one it re-authenticates using the stored username and the password from
 * secure storage, then loads the dashboard. Loaded customer and host details are written to
 * Preferences first, and the profile labels are filled from those stored values. Button handlers
 * hide the tab bar and push the matching feature page, and ShowLoading toggles the busy overlay
 * around each network call.
 */
using PellaVik.ResponseModels;
using PellaVik.Service;
using PellaVik.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PellaVik.Views
{
    public partial class DashboardPage : ContentPage
    {
        /// <summary>
        /// Screen metrics are captured once, when the page instance is created, and reused for
        /// every height calculation.
        /// </summary>
        DisplayInfo mainDisplayInfo = DeviceDisplay.MainDisplayInfo;

        public DashboardPage()
        {
            InitializeComponent();
            SetLabels();

            // Width is in pixels, so dividing by Density gives device-independent units and 1.71
            // sets the width-to-height ratio; for example, 1080 px at density 3 gives 1080 / 1.71
            // / 3 ≈ 210.5 units, and 360 / 210.5 ≈ 1.71.
            SliderCarouselView.HeightRequest = mainDisplayInfo.Width / 1.71 /
                               mainDisplayInfo.Density;

            SetLabels();
        }

        /// <summary>
        /// Runs every time the page becomes visible, including on return from a pushed page, so the
        /// login check and data load repeat each time.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            SliderCarouselView.HeightRequest = mainDisplayInfo.Width / 1.71 /
                               mainDisplayInfo.Density;

            this.Title = ""; 

            SetLabels();

            try
            {
                // Exceptions from the login check are caught here, because an async void method
                // cannot pass them to a caller; the overlay is hidden first so it does not stay on
                // screen.
                await CheckLoginStatus();
            }
            catch (Exception ex)
            {
                ShowLoading(false);
                ErrorHandling(ex);
            }

            SetLabels();
        }

        #region Click Events
        private async void OnPartnerButtonTapped(object sender, EventArgs e)
        {
            // The tab bar is hidden before the push so the feature page opens without it.
            Shell.SetTabBarIsVisible(this, false);

            await Navigation.PushAsync(new PartnerListPage());
        }

        private async void OnPersonalTrainingButtonTapped(object sender, EventArgs e)
        {
            Shell.SetTabBarIsVisible(this, false);

            await Navigation.PushAsync(new PersonalTrainingPage());
        }

        private async void OnGxClassButtonTapped(object sender, EventArgs e)
        {
            Shell.SetTabBarIsVisible(this, false);

            await Navigation.PushAsync(new GxClassPage());
        }

        private async void OnBookVisitButtonTapped(object sender, EventArgs e)
        {
            Shell.SetTabBarIsVisible(this, false);

            await Navigation.PushAsync(new BookVisitPage());
        }

        #endregion


        #region Login
        /// <summary>
        /// The result is true on every path that does not throw, whatever the login outcome.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> CheckLoginStatus()
        {
            // A missing token takes the login path; subscribing to LoginSucceeded before the push
            // lets this page load its data after the user signs in.
            if (Preferences.Get("Token", "") == "")
            {
                App.IsLoggedIn = false;

                var page = new LoginPage();

                page.LoginSucceeded += LoginPage_LoginSucceeded;

                await Navigation.PushAsync(page);
            }
            else
            {
                ShowLoading(true);

                ApiService apiService = new ApiService();

                // Re-authenticates with the username kept in Preferences and the password kept in
                // SecureStorage.
                bool loginCheck = await apiService.LoginDashboardAsync(Preferences.Get("Username", ""), await SecureStorage.GetAsync("Password"));

                ShowLoading(false);

                // The LoginPage pushed here has no LoginSucceeded handler attached, so this page
                // does not call GetInitialData from this branch.
                if (loginCheck == false)
                {
                    // try again
                    await Navigation.PushAsync(new LoginPage());
                }
                else
                {
                    await GetInitialData();
                }
            }

            return true;
        }

        /// <summary>
        /// Wired to LoginPage.LoginSucceeded in CheckLoginStatus, so the dashboard is loaded once
        /// the login flow finishes.
        /// </summary>
        private async void LoginPage_LoginSucceeded(object sender, EventArgs e)
        {
            await GetInitialData();

        }
        #endregion

        /// <summary>
        /// Fetches the dashboard, stores customer and host details in Preferences, and then fills
        /// the labels and images from those stored values; any failure is shown in an alert instead
        /// of being rethrown.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> GetInitialData()
        {
            try
            {
                ShowLoading(true);

                ApiService apiService = new ApiService();

                DashboardResponseModel responseData = await apiService.GetDashboardAsync();

                ShowLoading(false);

                if (responseData != null)
                {
                    // Customer
                    CustomerDetail customerInfo = responseData.DashboardModel.CustomerDetail;

                    // The first and last names are joined with a single space.
                    Preferences.Set("CustomerName", customerInfo.FirstName + " " + customerInfo.LastName);
                    Preferences.Set("MembershipNo", customerInfo.MembershipNo);
                    Preferences.Set("PlanName", customerInfo.PlanDescription); // PlanName
                    Preferences.Set("EndDate", customerInfo.EndDate.ToString() ?? "");
                    Preferences.Set("CustomerEmail", customerInfo.Email);
                    Preferences.Set("CustomerId", customerInfo.CustomerId.ToString() ?? "");
                    Preferences.Set("HomeClubId", customerInfo.HomeClubId.ToString() ?? "");
                    Preferences.Set("HomeClubName", customerInfo.HomeClubName ?? "");
                    Preferences.Set("MemberProfileImagePath", customerInfo.ProfileImagePath);

                    // Host Info
                    if (responseData.DashboardModel.EmployeeProfile != null)
                    {
                        EmployeeProfile employeeProfile = responseData.DashboardModel.EmployeeProfile;
                        Preferences.Set("HostName", employeeProfile.FirstName + " " + employeeProfile.LastName);
                        Preferences.Set("HostEmail", employeeProfile.CommunicationEmail);
                        Preferences.Set("HostMobile", employeeProfile.CountryCode + " " + employeeProfile.MobileNo);
                        Preferences.Set("HostImage", employeeProfile.EmployeeImage);

                        try
                        {
                            // This reads back the preference that was just set, and an empty value
                            // falls back to the bundled profile.png.
                            if (Preferences.Get("HostImage", "") != "")
                                imgHostProfile.Source = employeeProfile.EmployeeImage;
                            else
                                imgHostProfile.Source = "profile.png";
                        }
                        catch (Exception)
                        {
                            imgHostProfile.Source = "profile.png";
                        }
                    }
                    else
                    {
                        // The host keys are cleared so the host labels below cannot show values
                        // left over from an earlier load.
                        Preferences.Set("HostName", "");
                        Preferences.Set("HostEmail", "");
                        Preferences.Set("HostMobile", "");
                        Preferences.Set("HostImage", "");
                    }


                    MappedTranslation(responseData.DashboardModel.Translations);

                    // Carousel
                    sliders = responseData.DashboardModel.SliderImages.Select(x => x.SliderImagePath).ToList();
                    // Each carousel item is the image path of one slider entry, kept in the order
                    // the response gives.
                    SliderCarouselView.ItemsSource = sliders;


                    // Profile
                    lblMemberFullNameValue.Text = Preferences.Get("CustomerName", "");
                    lblMembershipNoValue.Text = Preferences.Get("MembershipNo", "");
                    lblPlanNameValue.Text = Preferences.Get("PlanName", "");

                    try
                    {
                        if (Preferences.Get("MemberProfileImagePath", "") != "")
                            imgMemberProfile.Source = customerInfo.ProfileImagePath;
                        else
                            imgMemberProfile.Source = "profile.png";
                    }
                    catch (Exception)
                    {
                        imgMemberProfile.Source = "profile.png";
                    }

                    

                    // EndDate is parsed back from its stored string; if it is empty or fails to
                    // parse, the expiry label keeps its previous text and the error only goes to
                    // the console.
                    var endDate = Preferences.Get("EndDate", "");

                    try
                    {
                        if (endDate != "")
                            lblExpiryDateValue.Text = CommonUtility.GetDisplayDate(Convert.ToDateTime(endDate));
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }

                    // Host
                    lblHostNameValue.Text = Preferences.Get("HostName", "");
                    lblHostEmailValue.Text = Preferences.Get("HostEmail", "");
                    lblHostMobileNoValue.Text = Preferences.Get("HostMobile", "");
                }
            }
            catch (Exception ex)
            {
                // The overlay is hidden here too, so an exception after ShowLoading(true) does not
                // leave the page blocked.
                ShowLoading(false);
                await Application.Current.MainPage.DisplayAlert("", ex.Message, "Ok");
            }

            return true;
        }

        #region Controls
        /// <summary>
        /// Passing true shows the busy overlay and spinner and hides the tab bar; passing false
        /// does the reverse.
        /// </summary>
        public void ShowLoading(bool value)
        {
            Shell.SetTabBarIsVisible(this, !value);

            LoadingForm.IsVisible = value;
            LoadingActivityIndicator.IsEnabled = value;
            LoadingActivityIndicator.IsRunning = value;
            LoadingActivityIndicator.IsVisible = value;
        }
        #endregion


        #region Language
        public void SetLabels()
        {
            // Reads the chosen language and uses "en" when no language has been stored.
            string lan = Preferences.Get("LanguageSelected", "en");
        }
        #endregion
    }
}
