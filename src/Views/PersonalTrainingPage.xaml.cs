/*
 * Shows a member's personal training: remaining sessions they can book, plus upcoming and previous
 * booked sessions behind two tabs. The constructor sets the item templates and localized labels.
 * Each time the page appears, it reloads everything from ApiService through InitailLoad and
 * switches to the Upcoming tab. InitailLoad stores the remaining and upcoming lists in fields. The
 * book and cancel button handlers search those fields for the ConductionId passed as each button's
 * CommandParameter. A successful cancel runs InitailLoad again.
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
    public partial class PersonalTrainingPage : ContentPage
    {
        /// <summary>
        /// Remaining sessions from the latest successful load, searched by btnBookPT_Clicked; it
        /// stays unset until InitailLoad gets a non-null response.
        /// </summary>
        List<SessionUserModel> personalTrainingListRemaining;
        /// <summary>
        /// Upcoming sessions from the latest successful load, searched by btnBookingCancel_Clicked
        /// to find the booking to cancel.
        /// </summary>
        List<SessionUserModel> personalTrainingListUpcoming;
        public string CancelButtonText = "Cancel";
        public PersonalTrainingPage()
        {
            InitializeComponent();
            cvPtRemaining.ItemTemplate = CreateBookTrainingTemplate();
            // The page instance is handed to the upcoming and previous templates, so each row can
            // reach page members.
            PtUpcomingList.ItemTemplate = new DataTemplate(new UpcomingItemTemplate { root = this, parentValues = new object[] { this } }.LoadDataTemplate);
            PtPreviousList.ItemTemplate = new DataTemplate(new PreviousItemTemplate { parentValues = new object[] { this } }.LoadDataTemplate);
            // Runs here so labels are set before the first appearance, and again in OnAppearing so
            // a language change made elsewhere shows on return.
            SetLabels();
            Shell.SetTabBarIsVisible(this, false);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            Shell.SetTabBarIsVisible(this, false);
            // This English title is set before SetLabels, which overwrites it with the localized
            // one; swapping the two lines would lose the Arabic title.
            Title = "Personal Training";
            SetLabels();
            var mainDisplayInfo = DeviceDisplay.MainDisplayInfo;


            // InitailLoad is async void and is not awaited, so the tab reset below runs as soon as
            // the fetch starts, not after the data arrives.
            InitailLoad();
            OnUpcomingTapped(this, EventArgs.Empty);

        }

        private async void btnBookPT_Clicked(object sender, EventArgs e)
        {
            var btn = (Button)sender;
            // CommandParameter is converted to int and compared with each session's ConductionId;
            // when no session matches, FirstOrDefault returns null and the alert is shown instead.
            var slot = personalTrainingListRemaining.FirstOrDefault(x => x.ConductionId == Convert.ToInt32(btn.CommandParameter));
            if (slot != null)
            {
                await Navigation.PushAsync(new PersonalTrainingBookSessionPage(slot));
            }
            else
            {
                await Application.Current.MainPage.DisplayAlert("", "No session to book", "Ok");

            }

        }

        /// <summary>
        /// Hides all three empty-list labels first, so labels from an earlier load do not linger. A
        /// null response leaves the lists and fields as they were, and any exception is shown as an
        /// alert after the spinner is hidden.
        /// </summary>
        public async void InitailLoad()
        {
            try
            {
                lblNoRecordFound1.IsVisible = false;
                lblNoRecordFound2.IsVisible = false;
                lblNoRecordFound3.IsVisible = false;
                ShowLoading(true);
                var ps = new ApiService();
                var trainigPage = await ps.GetPersonalTrainingPageInitialAsync();
                // Hiding the spinner before the null check clears it even when the response is
                // null.
                ShowLoading(false);
                if (trainigPage != null)
                {
                    personalTrainingListUpcoming = trainigPage.PersonalTrainingPageModel.UpcomingSessions;
                    PtPreviousList.ItemsSource = trainigPage.PersonalTrainingPageModel.PreviousSessions;
                    PtUpcomingList.ItemsSource = personalTrainingListUpcoming;
                    // lblNoRecordFound1 covers previous sessions, lblNoRecordFound2 upcoming and
                    // lblNoRecordFound3 remaining.
                    if (trainigPage.PersonalTrainingPageModel.PreviousSessions.Count() == 0)
                    {
                        lblNoRecordFound1.IsVisible = true;
                    }
                    if (trainigPage.PersonalTrainingPageModel.UpcomingSessions.Count() == 0)
                    {
                        lblNoRecordFound2.IsVisible = true;
                    }
                    cvPtRemaining.ItemsSource = trainigPage.PersonalTrainingPageModel.RemainingSessions;
                    personalTrainingListRemaining = trainigPage.PersonalTrainingPageModel.RemainingSessions;
                    // Rows are 50 units tall, so fewer than five sessions shrink the list to fit;
                    // for example, 3 sessions give 150. Five or more get back the XAML height.
                    if (personalTrainingListRemaining.Count() < 5 && personalTrainingListRemaining.Count() > 0)
                    {
                        cvPtRemaining.HeightRequest = personalTrainingListRemaining.Count() * 50;
                    }
                    else
                    {
                        // An empty list also lands here, but the zero check below then overrides
                        // this height.
                        cvPtRemaining.HeightRequest = 200;
                    }
                    if (trainigPage.PersonalTrainingPageModel.RemainingSessions.Count() == 0)
                    {
                        lblNoRecordFound3.IsVisible = true;
                        // With no remaining sessions, the list shrinks to one 50-unit row
                        // alongside the shown label.
                        cvPtRemaining.HeightRequest = 50;
                    }
                    // The whole response becomes the binding source for the XAML bindings.
                    BindingContext = trainigPage;
                }
            }
            catch (Exception ex)
            {
                ShowLoading(false);
                await Application.Current.MainPage.DisplayAlert("", ex.Message, "Ok");
            }
        }

        /// <summary>
        /// Toggles the overlay and the activity indicator together, so one call shows or hides all
        /// loading visuals.
        /// </summary>
        public void ShowLoading(bool value)
        {
            LoadingForm.IsVisible = value;
            LoadingActivityIndicator.IsEnabled = value;
            LoadingActivityIndicator.IsRunning = value;
            LoadingActivityIndicator.IsVisible = value;
        }

        void BuyPersonalTraining_Clicked(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// The selected tab gets gray text and a 3-unit black underline; the other gets black text
        /// and a 1-unit gray line. OnPreviousTapped applies the mirror image.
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
                var btn = (Button)sender;
                var slot = personalTrainingListUpcoming.FirstOrDefault(x => x.ConductionId == Convert.ToInt32(btn.CommandParameter));
                if (slot != null)
                {
                    // Answering "No" ends the handler without calling the service.
                    var result = await DisplayAlert("", $"Are you sure want to cancel booking  \n with {slot.Trainer}.", "Yes", "No");
                    if (result == true)
                    {
                        ShowLoading(true);
                        // A session without a ConductionId sends -1.
                        var ress = await serv.CancelPtBookingForMember(slot.ConductionId ?? -1, $"by member from app");
                        ShowLoading(false);
                        if (ress != null)
                        {
                            // On success, the server message is shown and the lists reload;
                            // InitailLoad is not awaited, so the handler returns while the reload
                            // runs.
                            if (ress.Success == true)
                            {
                                await Application.Current.MainPage.DisplayAlert("", ress.Message, "Ok");
                                InitailLoad();
                                return;
                            }
                            else
                            {
                                // On failure, the server message is shown and the lists are left
                                // unchanged.
                                await Application.Current.MainPage.DisplayAlert("", ress.Message, "Ok");
                                return;
                            }
                        }
                        else
                        {
                            // A null response gets a generic alert.
                            await Application.Current.MainPage.DisplayAlert("", $"Error Occured", "Ok");
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Also catches failures from the lookup or the confirmation dialog; hiding the
                // spinner there is harmless when it was never shown.
                ShowLoading(false);
                await Application.Current.MainPage.DisplayAlert("", ex.Message, "Ok");
            }
        }

        public void SetLabels()
        {
            var mainDisplayInfo = DeviceDisplay.MainDisplayInfo;
            // Converts the pixel width to device-independent units; for example, 1080 px at
            // density 3 gives a container width of 360.
            var width = mainDisplayInfo.Width / mainDisplayInfo.Density;
            pnlContainer.WidthRequest = width;
            var prf = Preferences.Get("LanguageSelected", "en");
            // The preference defaults to "en"; any other stored value gets the Arabic texts and
            // right-to-left layout.
            if (prf != "en")
            {
                this.FlowDirection = FlowDirection.RightToLeft;
                Title = LanguageUtility.PersonalTraining_ar;
                lblBuyTrainingSession.Text = LanguageUtility.BuyTrainingSession_ar;
                lblSelectTrainer.Text = LanguageUtility.SelectedTrainer_ar;
                pickerSelectTrainer.Title = LanguageUtility.SelectTrainer_ar;
                lblSelectPackage.Text = LanguageUtility.SelectedPackage_ar;
                pickerSelectPackage.Title = LanguageUtility.SelectPackage_ar;
                btnBuyNowPersonalTraining.Text = LanguageUtility.Buy_ar;
                lblTrainingSession.Text = LanguageUtility.PersonalTrainingSession_ar;
                lblUpcoming.Text = LanguageUtility.Upcoming_ar;
                lblPrevious.Text = LanguageUtility.Previous_ar;
                // The cancel button text is kept in a public field that the upcoming list's item
                // template reads.
                CancelButtonText = LanguageUtility.Cancel_ar;
                lblNoRecordFound1.Text = LanguageUtility.NoRecordsFound_ar;
                lblNoRecordFound2.Text = LanguageUtility.NoRecordsFound_ar;
            }
            else
            {
                // Resets to left-to-right, so switching back from Arabic restores the layout.
                this.FlowDirection = FlowDirection.LeftToRight;
                Title = LanguageUtility.PersonalTraining_en;
                lblBuyTrainingSession.Text = LanguageUtility.BuyTrainingSession_en;
                lblSelectTrainer.Text = LanguageUtility.SelectedTrainer_en;
                pickerSelectTrainer.Title = LanguageUtility.SelectTrainer_en;
                lblSelectPackage.Text = LanguageUtility.SelectedPackage_en;
                pickerSelectPackage.Title = LanguageUtility.SelectPackage_en;
                btnBuyNowPersonalTraining.Text = LanguageUtility.Buy_en;
                lblTrainingSession.Text = LanguageUtility.PersonalTrainingSession_en;
                lblUpcoming.Text = LanguageUtility.Upcoming_en;
                lblPrevious.Text = LanguageUtility.Previous_en;
                CancelButtonText = LanguageUtility.Cancel_en;
                lblNoRecordFound1.Text = LanguageUtility.NoRecordsFound_en;
                lblNoRecordFound2.Text = LanguageUtility.NoRecordsFound_en;
            }


        }

    }
}
