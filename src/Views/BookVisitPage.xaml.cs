/*
 * Lets the user pick a club and date and book a visit slot there. On each appearing the page reads
 * the stored home club id, loads the bookable locations into the picker and selects the home club.
 * Choosing a location or pressing the slots button calls GetCheckinSlots, which fills the slot
 * list for the picked club and date. A slot's button asks the user to confirm, books that slot and
 * then reloads the slots. The fields hold the loaded locations, the shown slots and a request
 * counter that lets only the newest slot reply reach the screen.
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
    public partial class BookVisitPage : ContentPage
    {
        /// <summary>
        /// -1 stands for no stored home club, because the preference default is the string "-1".
        /// </summary>
        private int homeClubId = -1;
        public List<LocationList> LocationLists;
        public List<CheckinSlotModel> checkinSlotList = new List<CheckinSlotModel>();
        /// <summary>
        /// Raised by each GetCheckinSlots call so it can tell whether its reply is still the newest
        /// one.
        /// </summary>
        private int slotRequestCount = 0;

        public BookVisitPage()
        {
            InitializeComponent();

            // Today is the earliest selectable day and is also the day shown first.
            dpSlotDate.MinimumDate = DateTime.Now;
            dpSlotDate.Date = DateTime.Now;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            Shell.SetTabBarIsVisible(this, false);

            // Read before GetLocations runs, so the home club can be selected once the locations
            // arrive.
            homeClubId = Convert.ToInt32(Preferences.Get("HomeClubId", "-1"));

            this.SetLabels();
            this.GetLocations();
        }

        private void btnLocationSubmit_Clicked(object sender, EventArgs e)
        {
        }

        private async void btnMyVisitSubmit_Clicked(object sender, EventArgs e)
        {
            await Shell.Current.Navigation.PushAsync(new MyVisitPage());
        }

        private void OnbtnGetBookVisitSlots_Clicked(object sender, EventArgs e)
        {
            GetCheckinSlots();
        }

        public async void GetLocations()
        {
            try
            {
                this.ShowLoading(true);
                var serv = new ApiService();
                var result = await serv.GetAllLocationForVisitBooking();
                // The overlay is hidden before the result is checked, so a null or failed result
                // leaves the picker as it was and shows no message.
                this.ShowLoading(false);

                if (result != null)
                {
                    if (result.Success == true)
                    {
                        this.LocationLists = result.Result.LocationList;

                        pickerLocation.ItemDisplayBinding = new Binding("LocationName");
                        pickerLocation.ItemsSource = this.LocationLists;

                        // Select home club.
                        var selIndex = 0;
                        // The loop does not stop at a match, so if several locations share the id
                        // the last one is selected; for example, home club 7 at position 2 gives
                        // SelectedIndex 2.
                        foreach (var item in pickerLocation.ItemsSource)
                        {
                            var tempItem = (LocationList)item;
                            if (tempItem.LocationId == this.homeClubId)
                            {
                                pickerLocation.SelectedIndex = selIndex;
                            }
                            selIndex++;
                        }
                    }
                }
            }
            catch (Exception err)
            {
                this.ShowLoading(false);
                await Application.Current.MainPage.DisplayAlert("", err.Message, "Ok");
            }
        }

        private void pickerLocation_SelectedIndexChanged(object sender, EventArgs e)
        {
            GetCheckinSlots();
        }

        public async void GetCheckinSlots()
        {
            try
            {
                this.ShowLoading(true);
                var serv = new ApiService();
                // Clears the shown list before the request, so an earlier result is not kept if
                // this call fails.
                cvVisitSlotList.ItemsSource = this.checkinSlotList = new List<CheckinSlotModel>();
                // For example, two quick changes give requests 1 and 2; when reply 1 arrives the
                // counter is already 2, so that call returns without touching the list or the
                // overlay.
                var slotRequest = ++slotRequestCount;

                if (pickerLocation.SelectedItem != null)
                {
                    var locationId = (pickerLocation.SelectedItem as LocationList).LocationId;

                    // Going through the short date string drops the time of day, and a location
                    // without an id is sent as -1.
                    var result = await serv.GetAllCheckinSlotList(locationId ?? -1, Convert.ToDateTime(dpSlotDate.Date.ToShortDateString()));
                    // A reply to an earlier club or date is dropped once a newer request is made.
                    if (slotRequest != slotRequestCount)
                        return;
                    // Only the newest request hides the overlay, since older replies return above.
                    this.ShowLoading(false);

                    if (result != null)
                    {
                        if (result.Success == true)
                        {
                            this.checkinSlotList = result.CheckinSlotModel;
                            cvVisitSlotList.ItemsSource = this.checkinSlotList;

                            // Each slot row is given 70 units of height, so 4 slots give 280.
                            cvVisitSlotList.HeightRequest = this.checkinSlotList.Count() * 70;
                        }
                    }
                }
                else
                {
                    // With no location chosen nothing is requested and the list stays empty.
                    this.ShowLoading(false);
                }
            }
            catch (Exception err)
            {
                this.ShowLoading(false);
                await Application.Current.MainPage.DisplayAlert("", err.Message, "Ok");
            }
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
            var displayInfo = DeviceDisplay.MainDisplayInfo;
            // Turns pixels into device-independent units; 1080 pixels at density 3 gives 360.
            var width = displayInfo.Width / displayInfo.Density;

            pnlContainer.WidthRequest = width - 0;
            Title = "Book A Visit";

            NavigationPage.SetBackButtonTitle(this, "");

            var ControlLanguage = Preferences.Get("LanguageSelected", "en");
        }

        private async void Button_Clicked(object sender, EventArgs e)
        {
            try
            {
                var serv = new ApiService();
                var btn = sender as Button;
                // The slot id comes from the tapped button's CommandParameter and is read as a
                // 32-bit value before being stored in a long.
                long checkinSlotId = Convert.ToInt32(btn.CommandParameter);

                // With no location selected this throws, and the catch below shows the message.
                var locationId = (pickerLocation.SelectedItem as LocationList).LocationId;

                var confirmationMessage = "";

                // The confirmation text comes from the matching slot in the shown list and stays
                // empty if none matches.
                if (checkinSlotList != null)
                {
                    var checkinSlot = checkinSlotList.FirstOrDefault(x => x.CheckinSlotId == checkinSlotId);
                    if (checkinSlot != null)
                    {
                        confirmationMessage = checkinSlot.BookingConfirmationMessage;
                    }
                }

                var result = await this.DisplayAlert("", confirmationMessage, "Yes", "No");
                if (result)
                {
                    this.ShowLoading(true);
                    var itemResult = await serv.BookCheckinSlot("", locationId ?? -1, checkinSlotId);
                    this.ShowLoading(false);

                    if (itemResult != null)
                    {
                        // The reload is not awaited, so the server's message appears while the
                        // slots are being fetched again.
                        GetCheckinSlots();
                        await Application.Current.MainPage.DisplayAlert("", itemResult.Result.ErrorMessage, "Ok");
                    }
                    else
                    {
                        GetCheckinSlots();
                    }
                }
            }
            catch (Exception err)
            {
                this.ShowLoading(false);
                await Application.Current.MainPage.DisplayAlert("", err.Message, "Ok");
            }
        }
    }
}
