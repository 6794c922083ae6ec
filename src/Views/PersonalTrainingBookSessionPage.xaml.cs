/*
 * Shows a 30-day date strip and loads the bookable personal-training slots for whichever day is
 * picked, then books a slot after the user confirms. OnAppearing sizes the date cells, builds the
 * strip, preselects today and loads its slots; each later date selection updates
 * selectedCalendarDate and reloads. Slot loads share the slotRequest counter so that only the
 * newest reply fills the list. The Book button looks its slot up in trainingSlotList, the list
 * from the last accepted load, and sends the booking with the conduction id of the
 * SessionUserModel passed in.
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
    public partial class PersonalTrainingBookSessionPage : ContentPage
    {
        DateTime selectedCalendarDate;
        List<CalendarDate> list = new List<CalendarDate>();
        /// <summary>
        /// Replaced in OnAppearing with a seventh of the screen width, so 100 is used only until
        /// then.
        /// </summary>
        double columnWidth = 100;
        public string BookButtonText { get; set; } = "Book";
        SessionUserModel sessionUserModel;
        List<SlotList> trainingSlotList;
        /// <summary>
        /// Incremented once per FillSlotData call; a reply is applied only if this still equals the
        /// number its call took.
        /// </summary>
        int slotRequest;
        public PersonalTrainingBookSessionPage()
        {
            InitializeComponent();
			Shell.SetTabBarIsVisible(this, false);
			SetLabels();
		}
        public PersonalTrainingBookSessionPage(SessionUserModel obj)
        {
            InitializeComponent();
            sessionUserModel = obj;
        }
        protected override void OnAppearing()
        {
			base.OnAppearing();
			Shell.SetTabBarIsVisible(this, false);
			// SetLabels runs after this, so its localized title replaces this English one.
			Title = "Book Session";
			SetLabels();
			var mainDisplayInfo = DeviceDisplay.MainDisplayInfo;
            // Converts pixels to device-independent units: a 1080-pixel screen at density 3 gives
            // 360, so each of seven cells is about 51.4 wide.
            var width = mainDisplayInfo.Width / mainDisplayInfo.Density;
            columnWidth = width / 7;
            // Must follow the width calculation, because every CalendarDate copies columnWidth
            // when it is created.
            FillCalendarDates();
            CalendarViewList.ItemsSource = list;
            selectedCalendarDate = DateTime.Now;
            // Matches on the short-date string because that is the only date stored on a
            // CalendarDate; today is the first entry.
            CalendarViewList.SelectedItem = list.FirstOrDefault(x => x.DayDateTime == selectedCalendarDate.ToShortDateString());
            lblSelectedDate.Text = CommonUtility.GetDisplayDate(selectedCalendarDate);
            FillSlotData();
        }
        void OnCollectionViewSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var previousSelection = e.PreviousSelection.FirstOrDefault() as CalendarDate;
            var currentSelection = e.CurrentSelection.FirstOrDefault() as CalendarDate;

            if (previousSelection != null)
            {
                // IsSelected is cleared on the old item and set on the new one so that only one
                // cell is marked.
                previousSelection.IsSelected = false;
            }

            if (currentSelection != null)
            {
                currentSelection.IsSelected = true;
            }
            if (currentSelection == null)
                return;
            // Parses the stored short-date string back into a DateTime, which relies on the same
            // culture's date format both ways.
            selectedCalendarDate = Convert.ToDateTime(currentSelection.DayDateTime);
            lblSelectedDate.Text = CommonUtility.GetDisplayDate(Convert.ToDateTime(currentSelection.DayDateTime));
            FillSlotData();
        }
        /// <summary>
        /// This is async void, so callers cannot await it; a reply that arrives after a later call
        /// has started is dropped, so the list never shows an earlier day's results.
        /// </summary>
        public async void FillSlotData()
        {
            try
            {
                lblNoRecordFound.IsVisible = false;
                ShowLoading(true);
                var service = new ApiService();
                var request = ++slotRequest;
                // Missing ids are sent as -1.
                var responseObj = await service.GetAllPersonalSlotsFoDay(sessionUserModel.ConductionId ?? -1, 3, selectedCalendarDate,sessionUserModel.TrainerId ?? -1);
                if (request != slotRequest)
                    return;
                // The spinner is hidden only by the current request, so a dropped reply leaves it
                // showing for the newer load.
                ShowLoading(false);
                if (responseObj != null)
                {
                    trainingSlotList = responseObj.TrainingSlotModel.SlotList;
                    SlotList.ItemsSource = trainingSlotList;
                    // An empty slot list and a null reply both show the no-sessions label.
                    if (responseObj.TrainingSlotModel.SlotList.Count() == 0)
                    {
                        lblNoRecordFound.IsVisible = true;
                    }
                }
                else
                {
                    lblNoRecordFound.IsVisible = true;
                }
            }
            catch (Exception ex)
            {
                ShowLoading(false);
                await App.Current.MainPage.DisplayAlert("", ex.Message, "Ok");
            }
        }
        public void FillCalendarDates()
        {
            list = new List<CalendarDate>();
            DateTime start = DateTime.Now;
            // The loop includes start and excludes end, giving exactly 30 entries from today
            // onward.
            DateTime end = start.AddDays(30);
            for (DateTime date = start; date < end; date = date.AddDays(1))
            {
                CalendarDate obj = new CalendarDate();
                obj.Day = date.Day;
                // Takes the first three letters of the English day name, so Monday becomes MON.
                obj.DayName = date.DayOfWeek.ToString().Substring(0, 3).ToUpper();
                obj.DayDateTime = date.ToShortDateString();
                obj.ColumnWidth = columnWidth;
                obj.TextColor = "#000000";
                obj.IsSelected = false;
                list.Add(obj);
            }
        }
        public void ShowLoading(bool value)
        {
            LoadingForm.IsVisible = value;
            LoadingActivityIndicator.IsEnabled = value;
            LoadingActivityIndicator.IsRunning = value;
            LoadingActivityIndicator.IsVisible = value;
        }
        private async void Button_Clicked(object sender, EventArgs e)
        {
            try
            {
                var serv = new ApiService();
                var button = sender as Button;
                // The button's CommandParameter carries the slot id; if no loaded slot matches it,
                // the click does nothing.
                var slot = trainingSlotList.FirstOrDefault(x => x.EmployeeSlotId == Convert.ToInt32(button.CommandParameter));
                if (slot != null)
                {
                    bool answer = await DisplayAlert("", slot.BookingConfirmationMessage, "Yes", "No");
                    // Choosing No sends nothing and leaves the page as it is.
                    if (answer)
                    {
                        ShowLoading(true);
                        var responsePostObj = await serv.SaveBooking(slot.EmployeeSlotId ?? -1, sessionUserModel.ConductionId ?? -1);
                        ShowLoading(false);
                        if (responsePostObj != null)
                        {
                            // A null Success counts as a failure, and the server's message is
                            // shown.
                            if (responsePostObj.Success ?? false)
                            {
                                await this.Navigation.PushAsync(new PersonalTrainingConfirmationDialogPage());
                            }
                            else
                            {
                                await App.Current.MainPage.DisplayAlert("", responsePostObj.Message, "Ok");
                            }
                        }
                        else
                        {
                            await App.Current.MainPage.DisplayAlert("", "Error Occured", "Ok");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Hides the spinner even if the error came from the confirmation dialog or the
                // navigation after booking.
                ShowLoading(false);
                await App.Current.MainPage.DisplayAlert("", ex.Message, "Ok");
            }
        }
        public void SetLabels()
        {
            // With no stored preference the value is en; any other value selects the Arabic texts
            // and right-to-left layout.
            var ln = Preferences.Get("LanguageSelected", "en");
            if (ln != "en")
            {
                FlowDirection = FlowDirection.RightToLeft;
                Title = LanguageUtility.BookSession_ar;
                lblNoRecordFound.Text = LanguageUtility.NoSessionAavailable_ar;
                // The template's Book buttons bind to BookButtonText.
                BookButtonText = LanguageUtility.Book_ar;
            }
            else
            {
                FlowDirection = FlowDirection.LeftToRight;
                Title = LanguageUtility.BookSession_en;
                lblNoRecordFound.Text = LanguageUtility.NoSessionAavailable_en;
                BookButtonText = LanguageUtility.Book_en;
            }
        }
    }
}
