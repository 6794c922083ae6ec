/*
 * Lists the customer's booked check-in slots and lets them cancel one. Each time the page appears
 * it hides the tab bar, sizes its container to the screen width, and loads bookings from the API
 * into both the collection view and a cached list. The cancel handler matches the tapped button's
 * parameter to that cached list by start time, asks for confirmation, calls the cancel endpoint
 * and reloads.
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
    public partial class MyVisitPage : ContentPage
    {
        /// <summary>
        /// Holds the last successful load; the cancel handler looks bookings up here, so it is only
        /// useful after a load has completed.
        /// </summary>
        List<CheckinSlotBookedModel> bookedCheckinSlotList = new List<CheckinSlotBookedModel>();

        public MyVisitPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            Shell.SetTabBarIsVisible(this, false);
            SetLabels();
            // Runs on every appearance and is not awaited, so the list refreshes whenever the user
            // returns to the page.
            GetAllBookedCheckinSlot();
        }

        public async void GetAllBookedCheckinSlot()
        {
            try
            {
                ApiService api = new ApiService();
                var response = await api.GetAllBookedCheckinSlotByCustomerId();
                if (response != null)
                {
                    // A null or unsuccessful response leaves the list and the cached bookings as
                    // they were.
                    if (response.Success == true)
                    {
                        bookedCheckinSlotList = response.Result;
                        cvMyVisitList.ItemsSource = response.Result;
                    }
                }


            }
            catch (Exception ex)
            {
                await Application.Current.MainPage.DisplayAlert("", ex.Message, "Ok");
            }
        }

        public void SetLabels()
        {
            DisplayInfo displayInfo = DeviceDisplay.MainDisplayInfo;
            // Converts pixels to device-independent units, for example 1080 pixels at density 3
            // gives 360.
            var width = displayInfo.Width / displayInfo.Density;
            this.pnlContainer.WidthRequest = width - 0;
            Title = "My Visit";
            NavigationPage.SetBackButtonTitle(this, "");
            var language = Preferences.Get("LanguageSelected", "en");
        }
        private async void btnCancelBooking_Clicked(object sender, EventArgs e)
        {
            try
            {
                ApiService serv = new ApiService();
                Button button = sender as Button;

                // A value that cannot be parsed throws and ends up in the catch below.
                DateTime? bookingStartDateTime = Convert.ToDateTime(button.CommandParameter);
                long? locationId = -1;
                string msg = "";
                if (bookedCheckinSlotList != null)
                {
                    // Matches on the exact start time; if two bookings share one, the first wins.
                    CheckinSlotBookedModel booking = bookedCheckinSlotList.FirstOrDefault(x => x.BookingStartDateTime == bookingStartDateTime);
                    if (booking != null)
                    {
                        msg = "Are you sure you want to cancel";
                        locationId = booking.LocationId;
                        bookingStartDateTime = booking.BookingStartDateTime;
                    }
                }

                // When no booking matched, the message stays empty and locationId stays -1, and
                // those are sent if the user confirms.
                bool confirm = await DisplayAlert("", msg, "Yes", "No");
                if (confirm)
                {
                    var response = await serv.CancelCheckinBooking(locationId.HasValue ? locationId.Value : -1, bookingStartDateTime);
                    if (response != null)
                    {
                        // The reload is not awaited, so the alert below can appear before the list
                        // updates.
                        GetAllBookedCheckinSlot();
                        await Application.Current.MainPage.DisplayAlert("", response.Result.ErrorMessage, "Ok");
                    }
                    else
                    {
                        GetAllBookedCheckinSlot();
                    }

                }


            }
            catch (Exception ex)
            {
                await Application.Current.MainPage.DisplayAlert("", ex.Message, "Ok");
            }
        }



    }
}
