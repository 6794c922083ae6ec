/*
 * Shows a member's group class sessions in three lists (previous, upcoming and remaining), all
 * filled from one API call each time the page appears. OnAppearing hides the tab bar, sizes the
 * container, starts the load and switches to the upcoming tab. The load fills the lists, shows an
 * empty-state label for each list that came back empty, and binds the whole response to the page.
 * The book and cancel buttons find their session in the lists cached by the last load, using the
 * session id carried in the button's CommandParameter, and a successful cancellation reloads the
 * page.
 */
using PellaVik.Services;
using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PellaVik.ResponseModels;

namespace PellaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GroupTrainingPage : ContentPage
    {
        /// <summary>
        /// Remaining sessions from the last load; the book button searches this list by
        /// ConductionId.
        /// </summary>
        List<SessionUserModel> personalTrainingListRemaining;
        /// <summary>
        /// Upcoming sessions from the last load; the cancel button searches this list by
        /// ConductionId.
        /// </summary>
        List<SessionUserModel> personalTrainingListUpcoming;
        public string CancelButtonText = "Cancel";
        public GroupTrainingPage()
        {
            InitializeComponent();
            SetLabels();
            Shell.SetTabBarIsVisible(this, false);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            Shell.SetTabBarIsVisible(this, false);
            Title = "Group Class";
            SetLabels();

            var mainDisplayInfo = DeviceDisplay.MainDisplayInfo;
            InitailLoad();

            // InitailLoad is async void and is not awaited, so the upcoming tab is selected as
            // soon as the request starts, before any data arrives.
            OnUpcomingTapped(this, EventArgs.Empty);
        }

        private async void btnBookPT_Clicked(object sender, EventArgs e)
        {
            var button = sender as Button;
            // The button's CommandParameter is converted to an int and matched against
            // ConductionId; the first match is used, and no match leads to the alert below.
            var FirstTraining = personalTrainingListRemaining.FirstOrDefault(x => x.ConductionId == Convert.ToInt32(button.CommandParameter));
            if (FirstTraining != null)
            {
                await Navigation.PushAsync(new PersonalTrainingBookSessionPage(FirstTraining));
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
                // The empty-state labels are hidden first so that a reload does not keep messages
                // from an earlier result.
                lblNoRecordFound1.IsVisible = false;
                lblNoRecordFound2.IsVisible = false;
                lblNoRecordFound3.IsVisible = false;
                // The overlay stays up for the API call and is hidden again both after the
                // response and in the catch block.
                ShowLoading(true);
                var service = new ApiService();
                var response = await service.GetGroupTrainingPageInitialAsync();
                ShowLoading(false);

                // A null response leaves the lists, labels and binding context as they were, with
                // no message.
                if (response != null)
                {
                    // The field and the list's ItemsSource share the same list, so the cancel
                    // lookup searches exactly what is on screen.
                    personalTrainingListUpcoming = response.PersonalTrainingPageModel.UpcomingSessions;

                    PtPreviousList.ItemsSource = response.PersonalTrainingPageModel.PreviousSessions;
                    PtUpcomingList.ItemsSource = personalTrainingListUpcoming;

                    if (response.PersonalTrainingPageModel.PreviousSessions.Count() == 0)
                    {
                        lblNoRecordFound1.IsVisible = true;
                    }
                    if (response.PersonalTrainingPageModel.UpcomingSessions.Count() == 0)
                    {
                        lblNoRecordFound2.IsVisible = true;
                    }



                    cvPtRemaining.ItemsSource = response.PersonalTrainingPageModel.RemainingSessions;
                    personalTrainingListRemaining = response.PersonalTrainingPageModel.RemainingSessions;

                    // Shrinks the list to 50 units per row for 1 to 4 sessions, e.g. 3 sessions
                    // give 150; otherwise the list gets back the height it was built with.
                    if (personalTrainingListRemaining.Count() < 5 && personalTrainingListRemaining.Count() > 0)
                    {
                        cvPtRemaining.HeightRequest = (personalTrainingListRemaining.Count() * 50);
                    }
                    else
                    {
                        // Zero sessions and five or more sessions both get a fixed height of 200.
                        cvPtRemaining.HeightRequest = 200;
                    }

                    if (response.PersonalTrainingPageModel.RemainingSessions.Count() == 0)
                    {

                        lblNoRecordFound3.IsVisible = true;
                    }

                    // The whole response becomes the binding context, so XAML bindings can read
                    // any part of it.
                    base.BindingContext = response;
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one from the API call, hides the overlay and shows the
                // exception message.
                ShowLoading(false);
                await Application.Current.MainPage.DisplayAlert("", ex.Message, "Ok");
            }
        }

        /// <summary>
        /// The overlay and the spinner are shown, enabled and started together, or hidden and
        /// stopped together.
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
        /// The active tab gets gray text with a 3-unit black underline, and the inactive tab gets
        /// black text with a 1-unit gray line.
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

                var button = sender as Button;
                var slot = personalTrainingListUpcoming.FirstOrDefault(x => x.ConductionId == Convert.ToInt32(button.CommandParameter));
                if (slot != null)
                {
                    // Answering No ends the handler without calling the API.
                    if (await DisplayAlert("", "Are you sure want to cancel booking  \n with " + slot.Trainer + ".", "Yes", "No"))
                    {
                        ShowLoading(true);
                        // ConductionId is nullable, and a missing id is sent as -1 together with a
                        // fixed reason text.
                        var resp = await serv.CancelPtBookingForMember(slot.ConductionId ?? -1,"by member from app");
                        ShowLoading(false);
                        if (resp != null)
                        {
                            // On success the server's message is shown and the page reloads so the
                            // cancelled session leaves the upcoming list; on failure only the
                            // message is shown.
                            if (resp.Success == true)
                            {
                                await Application.Current.MainPage.DisplayAlert("", resp.Message, "Ok");
                                InitailLoad();
                            }
                            else
                            {
                                await Application.Current.MainPage.DisplayAlert("", resp.Message, "Ok");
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
            var mainDisplayInfo = DeviceDisplay.MainDisplayInfo;
            // Converts the pixel width to device-independent units, e.g. 1080 pixels at density 3
            // gives a container width of 360.
            var width = mainDisplayInfo.Width / mainDisplayInfo.Density;
            pnlContainer.WidthRequest = width;
            var language = Preferences.Get("LanguageSelected", "en");
        }
    }
}
