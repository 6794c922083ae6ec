/*
 * Shows a member's upcoming and previous group class sessions on two tabs, and lets the member
 * cancel an upcoming booking or go on to book or buy classes. Each time the page appears it
 * applies the stored language to the labels, starts loading data from ApiService, and selects the
 * upcoming tab. The loaded upcoming list is kept in a field so the cancel handler can find the
 * tapped session by its conduction id. A successful cancel reloads the whole page. A loading
 * overlay covers each API call and is hidden again if the call throws.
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
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GxClassPage : ContentPage
    {
        /// <summary>
        /// SetLabels overwrites this with the localized cancel text, so it holds the English
        /// default only until SetLabels first runs.
        /// </summary>
        public string CancelButtonText = "Cancel";
        /// <summary>
        /// InitailLoad sets this only after a successful load. Until then it is null, and a cancel
        /// tap ends in that handler's catch alert.
        /// </summary>
        List<SessionUserModel> gxClassListUpcoming;
        public GxClassPage()
        {
            InitializeComponent();
            cvGxClassUpcomingList.ItemTemplate = CreateBookingItemTemplate();
            // The previous-sessions template gets a reference to this page through root.
            cvGxClassPrevoiusList.ItemTemplate = new DataTemplate(new GxClassListTemplate { root = this }.LoadDataTemplate);
            Shell.SetTabBarIsVisible(this, false);
            SetLabels();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            Shell.SetTabBarIsVisible(this, false);
            Title = "Gx Class";
            SetLabels();
            // InitailLoad is async void and is not awaited. OnUpcomingTapped runs before the data
            // arrives, so the upcoming tab is selected on every return to the page.
            InitailLoad();
            OnUpcomingTapped(this, EventArgs.Empty);
        }
        private async void OnBookSessionClicked(object sender, System.EventArgs e)
        {
            await Navigation.PushAsync(new GxClassBookPage());
        }
        public async void InitailLoad()
        {
            try
            {
                // Both empty-state labels are hidden first, so an earlier empty result doesn't
                // stay on screen once the lists have items.
                lblNoRecordFound1.IsVisible = false;
                lblNoRecordFound2.IsVisible = false;
                ShowLoading(true);
                ApiService service = new ApiService();
                GxClassPageResponseModel model = await service.GetGxClassPageInitialAsync();
                // If the model is null or Success is not true, both lists keep their earlier
                // sources and no message is shown.
                ShowLoading(false);

                if (model != null)
                {
                    if (model.Success == true)
                    {
                        gxClassListUpcoming = model.GxClassPageModel.UpcomingSessions;
                        cvGxClassPrevoiusList.ItemsSource = model.GxClassPageModel.PreviousSessions;
                        cvGxClassUpcomingList.ItemsSource = gxClassListUpcoming;

                        // lblNoRecordFound1 belongs to the previous list and lblNoRecordFound2 to
                        // the upcoming list.
                        if (model.GxClassPageModel.PreviousSessions.Count() == 0) lblNoRecordFound1.IsVisible = true;
                        if (model.GxClassPageModel.UpcomingSessions.Count() == 0) lblNoRecordFound2.IsVisible = true;

                        // XAML bindings on this page resolve against the whole response model.
                        this.BindingContext = model;
                    }

                }
            }
            catch (Exception ex)
            {
                ShowLoading(false);
                await Application.Current.MainPage.DisplayAlert("", ex.Message, "Ok");
            }
        }

        private async void btnBookingCancel_Clicked(object sender, System.EventArgs e)
        {
            try
            {
                ApiService service = new ApiService();

                var button = sender as Button;
                // The button's CommandParameter is converted to an int and matched against
                // ConductionId. For example, a parameter of "42" finds the session with
                // ConductionId 42. A null parameter converts to 0, and a session whose
                // ConductionId is null never matches.
                var selectedItem = gxClassListUpcoming.FirstOrDefault(x => x.ConductionId == Convert.ToInt32(button.CommandParameter));

                if (selectedItem != null)
                {
                    var confirmation = await DisplayAlert("", "Are you sure want to cancel booking at  \n" + CommonUtility.GetDisplayDateTime(selectedItem.BookingDateTime) + " for " + selectedItem.ItemDescription, "Yes", "No");
                    if (confirmation)
                    {
                        ShowLoading(true);
                        // The match above needed ConductionId to equal an int, so it is non-null
                        // here and -1 is never sent.
                        SimpleResponseModel model = await service.CancelGxClassBookingForMember(selectedItem.ConductionId.GetValueOrDefault(-1), "by member from app");
                        ShowLoading(false);

                        if (model != null)
                        {
                            if (model.Success == true)
                            {

                                await Application.Current.MainPage.DisplayAlert("", model.Message, "Ok");
                                // A full reload refreshes both lists and the empty-state labels
                                // after the cancellation. It is not awaited.
                                InitailLoad();
                            }
                            else
                            {
                                await Application.Current.MainPage.DisplayAlert("", model.Message, "Ok");
                            }
                        }
                        else
                        {
                            await Application.Current.MainPage.DisplayAlert("", "Error Occured", "Ok");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ShowLoading(false);
                await Application.Current.MainPage.DisplayAlert("", ex.Message, "Ok");
            }
        }
        /// <summary>
        /// The overlay and the activity indicator are switched together so the spinner never runs
        /// without its cover.
        /// </summary>
        public void ShowLoading(bool value)
        {
            LoadingForm.IsVisible = value;
            LoadingActivityIndicator.IsEnabled = value;
            LoadingActivityIndicator.IsRunning = value;
            LoadingActivityIndicator.IsVisible = value;
        }
        /// <summary>
        /// The chosen tab gets gray text over a 3-unit black underline. The other tab gets black
        /// text over a 1-unit gray line. viewBooked holds the previous list.
        /// </summary>
        public void OnUpcomingTapped(object sender, EventArgs e)
        {
            viewUpcoming.IsVisible = true;
            viewBooked.IsVisible = false;
            lblPrevious.TextColor = Color.Black;
            lblPreviousLine.HeightRequest = 1; lblPreviousLine.BackgroundColor = Color.Gray;
            lblUpcoming.TextColor = Color.Gray;
            lblUpcomingLine.HeightRequest = 3; lblUpcomingLine.BackgroundColor = Color.Black;
        }
        public void OnPreviousTapped(object sender, EventArgs e)
        {
            viewUpcoming.IsVisible = false;
            viewBooked.IsVisible = true;
            lblUpcoming.TextColor = Color.Black;
            lblUpcomingLine.HeightRequest = 1; lblUpcomingLine.BackgroundColor = Color.Gray;
            lblPrevious.TextColor = Color.Gray;
            lblPreviousLine.HeightRequest = 3; lblPreviousLine.BackgroundColor = Color.Black;
        }
        public void SetLabels()
        {
            var dimension = DeviceDisplay.MainDisplayInfo;
            // Pixels are divided by density to get device-independent units. For example, 1080 /
            // 2.625 ≈ 411.
            var width_ = dimension.Width / dimension.Density;

            pnlContainer.WidthRequest = width_; 
           
            NavigationPage.SetBackButtonTitle(this, "");
            // The language defaults to "en" when unset. Any other stored value gives right-to-left
            // flow and the _ar strings.
            if (Preferences.Get("LanguageSelected", "en") == "en")
            {
                FlowDirection = FlowDirection.LeftToRight;
                Title = LanguageUtility.Classes_en;
                lblBookGxClassContainer.Text = LanguageUtility.Classes_en;
                btnBookSession.Text = LanguageUtility.BookClass_en;
                lblUpcoming.Text = LanguageUtility.Upcoming_en;
                lblPrevious.Text = LanguageUtility.Previous_en;
                CancelButtonText = LanguageUtility.Cancel_en;
                lblNoRecordFound1.Text = LanguageUtility.NoRecordsFound_en;
                lblNoRecordFound2.Text = LanguageUtility.NoRecordsFound_en;
            }
            else
            {
                FlowDirection = FlowDirection.RightToLeft;
                Title = LanguageUtility.Classes_ar;
                lblBookGxClassContainer.Text = LanguageUtility.Classes_ar;
                btnBookSession.Text = LanguageUtility.BookClass_ar;
                lblUpcoming.Text = LanguageUtility.Upcoming_ar;
                lblPrevious.Text = LanguageUtility.Previous_ar;
                CancelButtonText = LanguageUtility.Cancel_ar;
                lblNoRecordFound1.Text = LanguageUtility.NoRecordsFound_ar;
                lblNoRecordFound2.Text = LanguageUtility.NoRecordsFound_ar;
            }
        }

        private void btnBuyGxClass_Clicked(object sender, EventArgs e)
        {
            // Without a selected package, an alert is shown and navigation is skipped.
            if (pickerSelectPackage.SelectedItem == null)
            {
                Application.Current.MainPage.DisplayAlert("", "Please select package", "Ok");
                return;
            }
            var _obj = new BuyTrainingSessionModel();
            _obj.SelectedItem = pickerSelectPackage.SelectedItem as Item;
            // The picker's selection is wrapped in a BuyTrainingSessionModel for the confirmation
            // page. The push is not awaited.
            this.Navigation.PushAsync(new GxBuyConfirmationPage(_obj));
        }
    }
}
