/*
 * Shows a member's massage sessions in three lists: remaining sessions that can be booked,
 * upcoming bookings that can be cancelled, and previous sessions. All three come from one
 * ApiService.GetMassagePageInitialAsync call, read from the PersonalTrainingPageModel part of its
 * result. InitailLoad keeps the remaining and upcoming lists in fields, and the book and cancel
 * handlers find a session there by the ConductionId carried in the button's CommandParameter. Two
 * tab handlers switch between the upcoming and previous views, and SetLabels sizes the page and
 * picks title and flow direction from the stored language.
 */
using PellaVik.ResponseModels;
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

    public partial class MassagePage : ContentPage
    {
        public string CancelButtonText = "Cancel";
        /// <summary>
        /// Remaining sessions from the last load; btnBookPT_Clicked searches this list, so it stays
        /// null until InitailLoad has finished with a non-null model.
        /// </summary>
        private List<SessionUserModel> personalTrainingListRemaining;
        /// <summary>
        /// Upcoming bookings from the last load, searched by btnBookingCancel_Clicked.
        /// </summary>
        private List<SessionUserModel> personalTrainingListUpcoming;

        public MassagePage()
        {
            // Must run before SetLabels, which writes to pnlContainer, a control built from the
            // markup.
            InitializeComponent();
            SetLabels();
            Shell.SetTabBarIsVisible(this, false);
        }

        protected override void OnAppearing()
        {

            base.OnAppearing();
            Shell.SetTabBarIsVisible(this, false);
            SetLabels();

            DisplayInfo mainDisplayInfo = DeviceDisplay.MainDisplayInfo;

            // Each time the page appears the data is reloaded and the upcoming tab is shown and
            // marked as selected, whichever tab was tapped last.
            InitailLoad();
            OnUpcomingTapped(this, EventArgs.Empty);

        }

        async void btnBookPT_Clicked(object sender, EventArgs e)
        {

            Button button = sender as Button;
            // The button's CommandParameter holds the session's ConductionId; it is converted to
            // int and matched against the remaining list, and a match is handed to the booking
            // page.
            var slot = personalTrainingListRemaining.FirstOrDefault(x => x.ConductionId == Convert.ToInt32(button.CommandParameter));
            if (slot != null)
            {
                await Navigation.PushAsync(new PersonalTrainingBookSessionPage(slot));
            }
            else
                await Application.Current.MainPage.DisplayAlert("", "No session to book", "Ok");
        }

        /// <summary>
        /// As async void it is not awaited by OnAppearing or the cancel handler, so their following
        /// code runs while the request is still pending; its errors are caught here and shown as an
        /// alert.
        /// </summary>
        public async void InitailLoad()
        {
            try
            {
                // Reset first so an empty-list message from an earlier load does not linger after
                // a reload that returns data.
                lblNoRecordFound1.IsVisible = false;
                lblNoRecordFound2.IsVisible = false;
                lblNoRecordFound3.IsVisible = false;

                ShowLoading(true);
                var serv = new ApiService();
                var model = await serv.GetMassagePageInitialAsync();
                ShowLoading(false);
                // A null model leaves the lists, fields and BindingContext as they were before the
                // call.
                if (model != null)
                {
                    personalTrainingListUpcoming = model.PersonalTrainingPageModel.UpcomingSessions;
                    PtPreviousList.ItemsSource = model.PersonalTrainingPageModel.PreviousSessions;
                    PtUpcomingList.ItemsSource = personalTrainingListUpcoming;

                    if (model.PersonalTrainingPageModel.PreviousSessions.Count() == 0)
                    {
                        lblNoRecordFound1.IsVisible = true;
                    }

                    if (model.PersonalTrainingPageModel.UpcomingSessions.Count() == 0)
                    {
                        lblNoRecordFound2.IsVisible = true;
                    }

                    cvPtRemaining.ItemsSource = model.PersonalTrainingPageModel.RemainingSessions;
                    personalTrainingListRemaining = model.PersonalTrainingPageModel.RemainingSessions;

                    // Below five rows the list is sized to its content at 50 units per row, so 3
                    // sessions give 150; five or more get back the height set in the markup.
                    if (personalTrainingListRemaining.Count() < 5 && personalTrainingListRemaining.Count() > 0)
                    {
                        cvPtRemaining.HeightRequest = personalTrainingListRemaining.Count() * 50;
                    }
                    else
                    {
                        cvPtRemaining.HeightRequest = 200;
                    }

                    // An empty list fails the count > 0 test above and briefly gets 200; this step
                    // then shrinks it to 50, one row's height.
                    if (model.PersonalTrainingPageModel.RemainingSessions.Count() == 0)
                    {
                        lblNoRecordFound3.IsVisible = true;
                        cvPtRemaining.HeightRequest = 50;
                    }

                    // Set last, after the three item sources have been assigned directly.
                    BindingContext = model;
                }

            }
            catch (Exception ex)
            {
                ShowLoading(false);
                await Application.Current.MainPage.DisplayAlert("", ex.Message, "Ok");
            }
        }

        public void ShowLoading(bool value)
        {
            // One flag drives both the overlay and the spinner; the catch blocks pass false so a
            // failed call does not leave the overlay showing.
            LoadingForm.IsVisible = value;
            LoadingActivityIndicator.IsEnabled = value;
            LoadingActivityIndicator.IsRunning = value;
            LoadingActivityIndicator.IsVisible = value;
        }

        void BuyPersonalTraining_Clicked(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The selected tab gets a 3-unit black underline and gray text, while the other gets a
        /// 1-unit gray underline and black text; OnPreviousTapped mirrors this. Neither handler
        /// reads its arguments, which is why OnAppearing can call it with EventArgs.Empty.
        /// </summary>
        public void OnUpcomingTapped(Object sender, EventArgs e)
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
        public void OnPreviousTapped(Object sender, EventArgs e)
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

        async void btnBookingCancel_Clicked(object sender, EventArgs e)
        {

            try
            {
                var serv = new ApiService();
                Button button = sender as Button;
                // Looks the session up in the upcoming list by the ConductionId in the button's
                // CommandParameter; no match means nothing happens.
                var slot = personalTrainingListUpcoming.FirstOrDefault(x => x.ConductionId == Convert.ToInt32(button.CommandParameter));

                if (slot != null)
                {
                    // Answering No returns without a request.
                    if (await DisplayAlert("", "Are you sure want to cancel booking  \n with " + slot.Trainer + ".", "Yes", "No"))
                    {
                        ShowLoading(true);
                        // ConductionId is nullable, and a missing id is sent as -1; the reason
                        // text is the same for every cancellation.
                        var resultCancelPtBooking = await serv.CancelPtBookingForMember(slot.ConductionId ?? -1, "by member from app");
                        ShowLoading(false);
                        if (resultCancelPtBooking != null)
                        {
                            if (resultCancelPtBooking.Success == true)
                            {
                                await Application.Current.MainPage.DisplayAlert("", resultCancelPtBooking.Message, "Ok");
                                // On success the page reloads so the cancelled booking leaves the
                                // upcoming list; on failure only the server's message is shown and
                                // the lists stay as they were.
                                InitailLoad();
                            }
                            else
                            {
                                await Application.Current.MainPage.DisplayAlert("", resultCancelPtBooking.Message, "Ok");
                            }

                        }
                        else
                            await Application.Current.MainPage.DisplayAlert("", "Error Occured", "Ok");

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
            DisplayInfo mainDisplayInfo = DeviceDisplay.MainDisplayInfo;
            // Converts pixels to device-independent units, e.g. a width of 1080 pixels at density
            // 3 gives 360.
            var width = mainDisplayInfo.Width / mainDisplayInfo.Density;
            pnlContainer.WidthRequest = width;

            // Any stored language other than "en" takes the _ar title and right-to-left flow.
            if (Preferences.Get("LanguageSelected", "en") != "en")
            {
                FlowDirection = FlowDirection.RightToLeft;
                Title = LanguageUtility.MassageSession_ar;
            }
            else
            {
                FlowDirection = FlowDirection.LeftToRight;
                Title = LanguageUtility.MassageSession_en;
            }
        }
    }


}
