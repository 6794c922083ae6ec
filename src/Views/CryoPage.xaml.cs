/*
 * Shows a member's cryo sessions in three lists (previous, upcoming and remaining) that are loaded
 * from ApiService, with a two-tab switch between the upcoming and previous views. InitailLoad
 * fills the two list fields, and the book and cancel button handlers later search those fields by
 * ConductionId. Booking opens PersonalTrainingBookSessionPage for the chosen remaining slot.
 * Cancelling asks for confirmation, calls the API and then reloads the page. SetLabels sets the
 * page width, reading direction and title each time the page is built or shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PellaVik.ResponseModels;
using PellaVik.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PellaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CryoPage : ContentPage
    {
        public string CancelButtonText = "Cancel";

        /// <summary>
        /// Set by InitailLoad from RemainingSessions and searched by btnBookPT_Clicked; it is null
        /// until the first load has returned.
        /// </summary>
        List<SessionUserModel> personalTrainingListRemaining;
        /// <summary>
        /// Set by InitailLoad from UpcomingSessions and searched by btnBookingCancel_Clicked to
        /// find the session to cancel.
        /// </summary>
        List<SessionUserModel> personalTrainingListUpcoming;

        public CryoPage()
        {
            InitializeComponent();
            SetLabels();
            Shell.SetTabBarIsVisible(this, false);
        }

        /// <summary>
        /// Runs on every appearance, so returning from the booking page reloads the data and
        /// reapplies the language settings.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            Shell.SetTabBarIsVisible(this, false);
            SetLabels();
            //// DisplayInfo height
            var h = DeviceDisplay.MainDisplayInfo.Height;

            // InitailLoad is async void and is not awaited, so the Upcoming tab below is selected
            // before the data arrives.
            InitailLoad();

            OnUpcomingTapped(this, EventArgs.Empty);
        }

        /// <summary>
        /// The button's CommandParameter is turned into an int and matched against ConductionId in
        /// the remaining list; when nothing matches, an alert is shown instead of navigating.
        /// </summary>
        private async void btnBookPT_Clicked(object sender, EventArgs e)
        {
            Button button = sender as Button;
            SessionUserModel slot = personalTrainingListRemaining.FirstOrDefault(x => x.ConductionId == Convert.ToInt32(button.CommandParameter));
            if (slot != null)
            {
                await Navigation.PushAsync(new PersonalTrainingBookSessionPage(slot));
            }
            else
            {
                await Application.Current.MainPage.DisplayAlert("", "No session to book", "Ok");
            }
        }

        public async void InitailLoad()
        {
            try
            {
                // The three empty-list labels are hidden first so a label from an earlier load
                // does not stay on screen after a reload.
                lblNoRecordFound1.IsVisible = false;
                lblNoRecordFound2.IsVisible = false;
                lblNoRecordFound3.IsVisible = false;
                ShowLoading(true);
                var serv = new ApiService();
                var result = await serv.GetCryoPageInitialAsync();
                ShowLoading(false);


                // A null result leaves the lists and labels as they were; the loader is already
                // hidden at this point.
                if (result != null)
                {
                    personalTrainingListUpcoming = result.PersonalTrainingPageModel.UpcomingSessions;
                    PtPreviousList.ItemsSource = result.PersonalTrainingPageModel.PreviousSessions;
                    PtUpcomingList.ItemsSource = personalTrainingListUpcoming;
                    if (result.PersonalTrainingPageModel.PreviousSessions.Count() == 0)
                    {
                        lblNoRecordFound1.IsVisible = true;
                    }
                    if (result.PersonalTrainingPageModel.UpcomingSessions.Count() == 0)
                    {
                        lblNoRecordFound2.IsVisible = true;
                    }

                    cvPtRemaining.ItemsSource = result.PersonalTrainingPageModel.RemainingSessions;
                    personalTrainingListRemaining = result.PersonalTrainingPageModel.RemainingSessions;
                    // Fewer than five remaining sessions shrink the list to 50 units per row (3
                    // rows give 150); five or more get back the height from the layout.
                    if (personalTrainingListRemaining.Count() < 5 && personalTrainingListRemaining.Count() > 0)
                    {
                        cvPtRemaining.HeightRequest = personalTrainingListRemaining.Count() * 50;
                    }
                    else
                    {
                        // Five or more items get a fixed 200 here; an empty list also lands here
                        // but is reset just below.
                        cvPtRemaining.HeightRequest = 200;
                    }
                    // The empty case runs last so that its 50-unit height and message override the
                    // branch above.
                    if (result.PersonalTrainingPageModel.RemainingSessions.Count() == 0)
                    {
                        lblNoRecordFound3.IsVisible = true;
                        cvPtRemaining.HeightRequest = 50;
                    }
                    // Binding to the whole result gives the XAML bindings access to every field of
                    // the response, not only the lists.
                    this.BindingContext = result;
                }
            }
            catch (Exception ex)
            {
                // Hides the loader so a failed request does not leave the overlay covering the
                // page.
                ShowLoading(false);
                await Application.Current.MainPage.DisplayAlert("", ex.Message, "Ok");
            }
        }

        /// <summary>
        /// One flag drives both the overlay and the spinner, so they always show and hide together.
        /// </summary>
        public void ShowLoading(bool value)
        {
            LoadingForm.IsVisible = value;
            LoadingActivityIndicator.IsEnabled = value;
            LoadingActivityIndicator.IsRunning = value;
            LoadingActivityIndicator.IsVisible = value;
        }

        private void BuyPersonalTraining_Clicked(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The selected tab gets gray text and a black underline 3 units tall, while the other tab
        /// gets black text and a gray 1-unit line.
        /// </summary>
        public void OnUpcomingTapped(object sender, EventArgs e)
        {
            viewUpcoming.IsVisible = true;
            viewPrevious.IsVisible = false;
            lblPrevious.TextColor = Color.Black;
            lblPreviousLine.HeightRequest = 1;
            lblPreviousLine.BackgroundColor = Color.Gray;

            lblUpcoming.TextColor = Color.Gray;
            lblUpcomingLine.HeightRequest = 3;
            lblUpcomingLine.BackgroundColor = Color.Black;
        }

        /// <summary>
        /// Mirror of OnUpcomingTapped with the two tabs swapped.
        /// </summary>
        public void OnPreviousTapped(object sender, EventArgs e)
        {
            viewUpcoming.IsVisible = false;
            viewPrevious.IsVisible = true;
            lblUpcoming.TextColor = Color.Black;
            lblUpcomingLine.HeightRequest = 1;
            lblUpcomingLine.BackgroundColor = Color.Gray;

            lblPrevious.TextColor = Color.Gray;
            lblPreviousLine.HeightRequest = 3;
            lblPreviousLine.BackgroundColor = Color.Black;
        }

        private async void btnBookingCancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                var serv = new ApiService();
                Button button = sender as Button;
                SessionUserModel slot = personalTrainingListUpcoming.FirstOrDefault(x => x.ConductionId == Convert.ToInt32(button.CommandParameter));
                if (slot != null)
                {
                    if (await DisplayAlert("", "Are you sure want to cancel booking  \n with " + slot.Trainer + ".", "Yes", "No"))
                    {
                        ShowLoading(true);
                        // ConductionId is nullable, so -1 is sent when it has no value.
                        SimpleResponseModel respose = await serv.CancelPtBookingForMember(slot.ConductionId ?? -1, "by member from app");
                        ShowLoading(false);
                        if (respose != null)
                        {
                            // A null Success counts as failure, and the server's message is still
                            // shown.
                            if (respose.Success.GetValueOrDefault())
                            {

                                await Application.Current.MainPage.DisplayAlert("", respose.Message, "Ok");
                                // Reloads so the cancelled session leaves the upcoming list; the
                                // call is not awaited.
                                InitailLoad();
                            }
                            else
                            {
                                await Application.Current.MainPage.DisplayAlert("", respose.Message, "Ok");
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

        public void SetLabels()
        {

            DisplayInfo displayInfo = DeviceDisplay.MainDisplayInfo;
            // Converts pixels to device-independent units; for example, 1080 pixels at density
            // 2.625 gives about 411.4.
            double width = displayInfo.Width / displayInfo.Density;

            ////// for Android status bar issue
            pnlContainer.WidthRequest = width;

            // Falls back to "en" when no language is stored; any other value gives right-to-left
            // layout and the Arabic title.
            var lang = Preferences.Get("LanguageSelected", "en");
            if (lang != "en")
            {
                this.FlowDirection = FlowDirection.RightToLeft;
                this.Title = LanguageUtility.CryoSession_ar;
            }
            else
            {
                this.FlowDirection = FlowDirection.LeftToRight;
                this.Title = LanguageUtility.CryoSession_en;
            }
        }
    }
}
