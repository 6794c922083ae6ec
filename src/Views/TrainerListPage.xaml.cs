/*
 * Code-behind for a page that lists trainers of one type for a chosen club location. The
 * constructor loads the locations from the API, fills the picker, preselects the entry whose id
 * matches homeClubId, and then fetches trainers for the selected location. Changing the picker
 * fetches the list again. The search bar filters the loaded list on the device without a new
 * request, and tapping a trainer opens its detail page. trainerType and homeClubId are the state
 * these steps share.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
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
    public partial class TrainerListPage : ContentPage
    {
        /// <summary>
        /// Holds the last full list returned by the API; search results are taken from it and
        /// restored to it.
        /// </summary>
        public List<EmployeeDetail> trainerDetails;
        public List<LocationList> LocationLists;

        /// <summary>
        /// -1 stands for no home club and matches the default read from preferences.
        /// </summary>
        int homeClubId = -1;
        /// <summary>
        /// Sent to the API unchanged; "PT" shows the Personal Training header and any other value
        /// shows Group Exercise.
        /// </summary>
        string trainerType = "PT";
        public TrainerListPage()
        {
            InitializeComponent();
            SetLabels();
            InitailLoad();
        }
        public TrainerListPage(string trainerType)
        {
            InitializeComponent();
            SetLabels();

            // SetLabels above ran while trainerType still held "PT", so the header only reflects
            // this value once OnAppearing calls SetLabels again.
            this.trainerType = trainerType;
            InitailLoad();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            Shell.SetTabBarIsVisible(this, false);
            // Replaced straight away by the localized title that SetLabels sets below.
            Title = "Trainers";
            // The value is stored as a string, so it is converted here.
            homeClubId = Convert.ToInt32(Preferences.Get("HomeClubId", "-1"));

            SetLabels();
        }

        public void InitailLoad()
        {
            GetLocations();
        }

        /// <summary>
        /// async void, so callers cannot await it; it shows its own alerts and starts GetTrainers
        /// itself once locations are set.
        /// </summary>
        public async void GetLocations()
        {
            try
            {
                ShowLoading(true);
                var apiService = new ApiService();
                LocationResponseModel res = await apiService.GetAllLocationForTrainerProfileDisplay();

                ShowLoading(false);
                if (res != null)
                {
                    if (res.Success == true)
                    {
                        LocationLists = res.Result.LocationList;
                        pickerLocation.ItemDisplayBinding = new Binding("LocationName");                      
                        pickerLocation.ItemsSource = LocationLists;

                        int index = 0;

                        // Scanning goes on after a match, so if two locations share the home club
                        // id, the later one stays selected.
                        foreach (LocationList item in pickerLocation.ItemsSource)
                        {
                            if (item.LocationId == homeClubId)
                            {
                                pickerLocation.SelectedIndex = index;
                            }
                            index++;
                        }
                        
                        // Runs after the preselection so the first request uses the home club
                        // location.
                        GetTrainers();
                    }
                    else
                    {
                        await Application.Current.MainPage.DisplayAlert("", res.Message, "Ok");
                    }
                }
                else
                {
                    await Application.Current.MainPage.DisplayAlert("", "Error Occured", "Ok");
                }
            }
            catch (Exception e)
            {
                ShowLoading(false);
                await Application.Current.MainPage.DisplayAlert("", e.Message, "Ok");
            }

        }
        public async void GetTrainers()
        {
            try
            {
                // Falls back to the home club when nothing is selected; a selected location with a
                // null id sends -1.
                int locationId = homeClubId;
                ResponseModels.LocationList selectedItem = pickerLocation.SelectedItem as ResponseModels.LocationList;
                if (selectedItem != null)
                    locationId = selectedItem.LocationId ?? -1;


                ShowLoading(true);
                var apiService = new ApiService();
                TrainerProfileListResponseModel res = await apiService.GetAllTrainerProfile(locationId, trainerType);

                ShowLoading(false);
                // A null or unsuccessful response leaves the current list as it is and shows no
                // message.
                if (res != null)
                {
                    if (res.Success == true)
                    {       
                       
                        trainerDetails = res.TrainerProfileListModel.EmployeeList;
                        cvTrainerList.ItemsSource =  trainerDetails; 
                    }
                }
            }
            catch (Exception e)
            {
                ShowLoading(false);
                await Application.Current.MainPage.DisplayAlert("", e.Message, "Ok");
            }
        }
        /// <summary>
        /// Turns the overlay and the activity indicator on or off together.
        /// </summary>
        public  void ShowLoading(bool value)
        {
            LoadingForm.IsVisible = value;
            LoadingActivityIndicator.IsEnabled = value;
            LoadingActivityIndicator.IsRunning = value;
            LoadingActivityIndicator.IsVisible = value;
        }

        private  async void cvTrainerList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only the first selected item is used; an item that is not an EmployeeDetail becomes
            // null after the cast and is still passed to the detail page.
            var currentSelection = e.CurrentSelection.FirstOrDefault();
            if (currentSelection != null)
            {
                
                await Navigation.PushAsync(new TrainerProfileDetailPage(currentSelection as EmployeeDetail));
            }
        }

        public void SetLabels()
        {

            // Any stored language other than "en" gets right-to-left layout and the Arabic title.
            string langValue = Preferences.Get("LanguageSelected", "en");

            if (trainerType == "PT")
            {
                lblTrainerContainer.Text = "Personal Training";
            }
            else
            {
                lblTrainerContainer.Text = "Group Exercise";
            }

            if (langValue == "en")
            {
                FlowDirection = FlowDirection.LeftToRight;
                Title = LanguageUtility.Trainers_en;
            }
            else
            {
                FlowDirection = FlowDirection.RightToLeft;
                Title = LanguageUtility.Trainers_ar;
            }            
        }

        /// <summary>
        /// Null, empty or whitespace-only text restores the full list.
        /// </summary>
        void OnTextChanged(object sender, EventArgs e)
        {
            var searchBar = (SearchBar)sender;

            if (searchBar.Text != null)
            {
                if (searchBar.Text.Trim() != "")
                {
                    string searchValue = searchBar.Text.Trim().ToLower();

                    // Case-insensitive match anywhere in the name, always over the full loaded
                    // list rather than the current filter; with no list loaded nothing shows.
                    cvTrainerList.ItemsSource = trainerDetails?.Where(x => x.DisplayEmployeeName.ToLower().Contains(searchValue));
                }
                else
                {
                    cvTrainerList.ItemsSource = trainerDetails;
                }
            }
            else 
            {
                cvTrainerList.ItemsSource = trainerDetails;
            }
        }

        /// <summary>
        /// Each new location selection fetches trainers again for that location.
        /// </summary>
        private  void pickerLocation_SelectedIndexChanged(object sender, EventArgs e)
        {
            GetTrainers();
        }
    }
}
