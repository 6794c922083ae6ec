/*
 * Shows one group class slot and lets the user book it. The constructor that takes a slot fills
 * the image and labels from it, and OnAppearing hides the shell tab bar and sizes the panel to the
 * screen. Tapping the book button asks the user to confirm with the slot's own message. It then
 * calls SaveGxBooking while a loading overlay shows. On success it pushes a dialog page with the
 * same slot; otherwise it shows the server's message. SetLabels sets English or Arabic texts and
 * flow direction from a stored preference.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using PellaVik.ResponseModels;
using PellaVik.Service;
using PellaVik.Services;
using FFImageLoading.Forms;

namespace PellaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GxClassBookingConfirmationPage : ContentPage
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used, and then the book button does
        /// nothing.
        /// </summary>
        GxSlotList gxSlotList;
        private string YES = "Yes";
        private string NO = "No";
        private string OK = "Ok";
        public GxClassBookingConfirmationPage()
        {
            InitializeComponent();
            SetLabels();
        }
        public GxClassBookingConfirmationPage(GxSlotList gGxSlotList)
        {
            InitializeComponent();
            SetLabels();
            gxSlotList = gGxSlotList;
            imgGxClassImage.Source = gxSlotList.ClassImage;
            lblGxClassTime.Text =CommonUtility.GetDisplayDateTime(gxSlotList.CalendarDate);
            lblGxClassDescription.Text = gxSlotList.SlotDescription;
            lblGxClassTrainerName.Text = "By "+gxSlotList.EmployeeName;
            lblGxClassShortDescription.Text = gxSlotList.ClassShortDescription;
            var mainDisplayInfo = DeviceDisplay.MainDisplayInfo;
            // Image height is the screen width in device-independent units divided by 1.612; for
            // example, 1080 px at density 3 gives 1080 / 1.612 / 3 ≈ 223.
            var width = (mainDisplayInfo.Width / 1.612) / mainDisplayInfo.Density;
            imgGxClassImage.HeightRequest = width;
           
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
          
            Shell.SetTabBarIsVisible(this, false);
            // SetLabels runs next and replaces this title with the localized one.
            this.Title = "Gx Class Booking";
            SetLabels();
            var mainDisplayInfo = DeviceDisplay.MainDisplayInfo;
            // Screen width in device-independent units; for example, 1080 px at density 3 gives
            // 360, so the panel requests 340.
            var width = (mainDisplayInfo.Width / mainDisplayInfo.Density);
            containerPanel.WidthRequest = width -20;

          
        }
       
        private async void btnBookGxSession_Clicked(object sender, EventArgs e)
        {
            try
            {
                ApiService serv = new ApiService();
                if (gxSlotList != null)
                {
                    var slotDescription = gxSlotList.SlotDescription;
                    var calendarDate = CommonUtility.GetDisplayDateTime(gxSlotList.CalendarDate);
                    var employeeName = gxSlotList.EmployeeName;

                    var confirmationString = gxSlotList.BookingConfirmationMessage;
                    // Turns the two-character sequence backslash-n in the message into real line
                    // breaks.
                    confirmationString = confirmationString.Replace("\\n", "\n");
                    if (await DisplayAlert("", confirmationString, YES,NO))
                    {
                          ShowLoading(true);
                           // A slot with no booking id sends -1.
                           var response = await serv.SaveGxBooking(gxSlotList.SlotBookingId ?? -1);
                           ShowLoading(false);
                           if (response != null)
                           {
                               // A null Success counts as failure, so the server message is shown.
                               if (response.Success ?? false)
                               {
                                   await Navigation.PushAsync(new GxClassBookingConfirmationDialogPage(gxSlotList));
                               }
                               else
                               {
                                   await Application.Current.MainPage.DisplayAlert("", response.Message, OK);
                               }
                           }
                           else
                           {
                               await Application.Current.MainPage.DisplayAlert("", "Error Occured", OK);
                           }
                    }
                }
            }
            catch (Exception ex)
            {
                // Hides the overlay in case the exception came while the save call was in
                // progress.
                ShowLoading(false);
                await Application.Current.MainPage.DisplayAlert("", ex.Message, OK);
            }
        }
        /// <summary>
        /// Keeps the overlay and the activity indicator in the same state.
        /// </summary>
        public void ShowLoading(bool value)
        {
            LoadingForm.IsVisible = value;
            LoadingActivityIndicator.IsEnabled = value;
            LoadingActivityIndicator.IsRunning = value;
            LoadingActivityIndicator.IsVisible = value;
        }
        public void SetLabels()
        {
            // Any stored language other than "en" uses the Arabic strings and right-to-left
            // layout; when nothing is stored, English is used.
            if (Preferences.Get("LanguageSelected", "en") != "en")
            {
                this.FlowDirection = FlowDirection.RightToLeft;
                this.Title = LanguageUtility.BookClass_ar;
                this.YES = LanguageUtility.Yes_ar;
                this.NO = LanguageUtility.No_ar;
                this.OK = LanguageUtility.Ok_ar;
               
            }
            else
            {
                this.FlowDirection = FlowDirection.LeftToRight;
                this.Title = LanguageUtility.BookClass_en;
                this.YES = LanguageUtility.Yes_en;
                this.NO = LanguageUtility.No_en;
                this.OK = LanguageUtility.Ok_en;
                
            }
        }
       
    }
}
