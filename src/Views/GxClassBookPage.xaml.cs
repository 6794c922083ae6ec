/*
 * Shows a 30-day date strip and, for the chosen day, the class slots of the member's home club
 * fetched from the API, letting the member open a booking confirmation for a slot. OnAppearing
 * rebuilds the strip to fit the screen, reselects the stored day and loads its slots, and a new
 * selection stores that day and reloads. FillSlotData keeps the fetched slots in gxSlotList, which
 * btnBook_Clicked searches. slotRequest numbers each fetch so that only the latest one updates the
 * view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PellaVik.Services;
using Xamarin.Essentials;
using PellaVik.Service;
using PellaVik.ResponseModels;

namespace PellaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GxClassBookPage : ContentPage
    {
        /// <summary>
        /// Strip entries; FillCalendarDates replaces this list, so the view's ItemsSource must be
        /// assigned again afterwards.
        /// </summary>
        List<CalendarDate> list = new List<CalendarDate>();
        /// <summary>
        /// Kept across appearances, so returning to the page shows the last chosen day.
        /// </summary>
        DateTime selectedCalendarDate;
        Double columnWidth = 100;
        public String SelectButtonText = "Select";
        /// <summary>
        /// Stays null until a fetch returns a slot model.
        /// </summary>
        List<GxSlotList> gxSlotList;
        int slotRequest;


        public GxClassBookPage()
        {

            InitializeComponent();
            Shell.SetTabBarIsVisible(this, false);
            SetLabels();

            selectedCalendarDate = DateTime.Now;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            Shell.SetTabBarIsVisible(this, false);
            SetLabels();
            var mainDisplayInfo = DeviceDisplay.MainDisplayInfo;
            // Width in device-independent units, e.g. 1080 px at density 3 gives 360, so each of
            // seven columns is about 51.4 wide.
            var screenWidth = mainDisplayInfo.Width / mainDisplayInfo.Density;
            columnWidth = screenWidth / 7;
            // Runs after columnWidth is set because each entry copies the width when it is built.
            FillCalendarDates();
            CalendarViewList.ItemsSource = list;
            // Matches on the short date text only, so the time of day is ignored; a stored day
            // outside the new strip leaves nothing selected, yet its slots still load.
            CalendarViewList.SelectedItem = list.FirstOrDefault(x => x.DayDateTime == selectedCalendarDate.ToShortDateString());
            lblSelectedDate.Text = CommonUtility.GetDisplayDate(selectedCalendarDate);
            FillSlotData();

        }

        private void OnCollectionViewSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The IsSelected flags on the previous and current entries drive how each day is
            // highlighted.
            var previousSelection = e.PreviousSelection.FirstOrDefault() as CalendarDate;
            var currentSelection = e.CurrentSelection.FirstOrDefault() as CalendarDate;
            if (previousSelection != null)
            {

                previousSelection.IsSelected = false;
            }

            if (currentSelection != null)
            {

                currentSelection.IsSelected = true;
            }
            // A cleared selection keeps the current day and its slots.
            if (currentSelection == null)
                return;

            // Parsing the short date text gives midnight of that day; both the formatting and the
            // parsing use the current culture.
            selectedCalendarDate = Convert.ToDateTime(currentSelection.DayDateTime);
            lblSelectedDate.Text = CommonUtility.GetDisplayDate(Convert.ToDateTime(currentSelection.DayDateTime));
            FillSlotData();



        }

        public async void FillSlotData()
        {
            try
            {
                lblNoRecordFound.IsVisible = false;
                ShowLoading(true);
                ApiService apiService = new ApiService();

                var customerIdString = Preferences.Get("CustomerId", "-1");
                // With no stored id, -1 is sent as the customer and club.
                var customerId = Convert.ToInt64(Preferences.Get("CustomerId", "-1"));
                var homeClubId = Convert.ToInt32(Preferences.Get("HomeClubId", "-1"));

                // The number is taken before awaiting, so every overlapping call holds its own
                // ticket.
                var request = ++slotRequest;
                GxClassBookSlotListResponseModel response = await apiService.GetAllGxClassSlotsForDay(homeClubId, selectedCalendarDate, customerId);
                // A reply that arrives after a later day was chosen is dropped; that day's reply
                // hides the loader.
                if (request != slotRequest)
                    return;

                ShowLoading(false);
                if (response != null)
                {
                    if (response.GxClassBookSlotListModel != null)
                    {
                        gxSlotList = response.GxClassBookSlotListModel.GxSlotList;
                        viewGxClassSlotList.ItemsSource = response.GxClassBookSlotListModel.GxSlotList;
                        // Each slot row gets 190 units so the whole list shows without inner
                        // scrolling, e.g. 4 slots give 760.
                        pnlGxList.HeightRequest = 190 * response.GxClassBookSlotListModel.GxSlotList.Count();
                        viewGxClassSlotList.HeightRequest = 190 * response.GxClassBookSlotListModel.GxSlotList.Count();
                        if (response.GxClassBookSlotListModel.GxSlotList.Count() == 0)
                        {
                            lblNoRecordFound.IsVisible = true;
                            return;
                        }
                    }
                    else
                    {
                        lblNoRecordFound.IsVisible = true;
                        return;
                    }

                }
                else
                {
                    lblNoRecordFound.IsVisible = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ShowLoading(false);
                await Application.Current.MainPage.DisplayAlert("", ex.Message, "Ok");

            }
        }

        public void FillCalendarDates()
        {

            // Each appearance builds the strip anew. The end date is excluded, so the strip
            // covers today plus the next 29 days. Each entry keeps the current time of day.
            list = new List<CalendarDate>();
            for (DateTime date = DateTime.Now, endDate = date.AddDays(30); date < endDate; date = date.AddDays(1))
            {
                CalendarDate cal = new CalendarDate();
                cal.Day = date.Day;
                // The first three letters of the English day name, e.g. Monday becomes MON,
                // whatever the app language.
                cal.DayName = date.DayOfWeek.ToString().Substring(0, 3).ToUpper();
                // This text is the key that OnAppearing matches and the selection handler parses
                // back.
                cal.DayDateTime = date.ToShortDateString();
                cal.ColumnWidth = this.columnWidth;
                cal.TextColor = "#000000";
                cal.IsSelected = false;
                list.Add(cal);
            }

        }


        /// <summary>
        /// Shows or hides the overlay and the spinner together.
        /// </summary>
        public void ShowLoading(bool value)
        {
            LoadingForm.IsVisible = value;
            LoadingActivityIndicator.IsEnabled = value;
            LoadingActivityIndicator.IsRunning = value;
            LoadingActivityIndicator.IsVisible = value;
        }

        async void btnBook_Clicked(System.Object sender, System.EventArgs e)
        {
            try
            {
                ApiService apiService = new ApiService();
                Button btn = sender as Button;
                // The button's CommandParameter is read as a number and matched to SlotBookingId;
                // when nothing matches, the click does nothing.
                var slot = gxSlotList.FirstOrDefault(x => x.SlotBookingId == Convert.ToInt32(btn.CommandParameter));
                if (slot != null)
                {
                    await this.Navigation.PushAsync(new GxClassBookingConfirmationPage(slot));
                }

            }
            catch (Exception ex)
            {
                // Hides the loader in case it was showing before the error alert.
                ShowLoading(false);
                await Application.Current.MainPage.DisplayAlert("", ex.Message, "Ok");

            }

        }



        public void SetLabels()
        {
            // Any stored language other than "en" gets the _ar texts and right-to-left layout;
            // with nothing stored, English applies.
            var language = Preferences.Get("LanguageSelected", "en");
            if (language != "en")
            {
                FlowDirection = FlowDirection.RightToLeft;
                Title = LanguageUtility.BookClass_ar;
                lblNoRecordFound.Text = LanguageUtility.NoSessionAavailable_ar;
            }
            else
            {
                FlowDirection = FlowDirection.LeftToRight;
                Title = LanguageUtility.BookClass_en;
                lblNoRecordFound.Text = LanguageUtility.NoSessionAavailable_en;
            }
        }




    }
}
