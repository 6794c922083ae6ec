/*
 * A Xamarin.Forms page for the user's goal settings: a monthly visit target, a current weight and
 * a target weight. When the page appears it hides the shell tab bar, sizes the container to the
 * screen width, and loads the saved values from ApiService into three entries. TextChanged
 * handlers keep each entry parseable as a number. On submit the values are sent back. Both network
 * paths wrap the call in ShowLoading(true/false) and show any exception message in an alert on the
 * app's main page.
 */
using System;
using PellaVik.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PellaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GoalSettingPage : ContentPage
    {
        public GoalSettingPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            Shell.SetTabBarIsVisible(this, false);

            var displayInfo = Xamarin.Essentials.DeviceDisplay.MainDisplayInfo;
            // Converts the pixel width to device-independent units so the container fills the
            // screen. For example, 1080 px at density 3 gives 360.
            var width = displayInfo.Width / displayInfo.Density;
            pnlContainer.WidthRequest = width;

            // Runs on every appearance, so a successful load replaces whatever text the entries
            // held before the page was left.
            GetGoalSetting();
        }


        async void btnSubmit_Clicked(object sender, EventArgs e)
        {
            try
            {
                ShowLoading(true);
                ApiService apiService = new ApiService();
                // Convert.ToInt32 and Convert.ToDecimal throw on empty or non-numeric text. The
                // catch below then hides the loader and shows the exception message instead of
                // sending.
                ResponseModels.SimpleResponseModel result =
                    await apiService.UpdateGoalSetting(Convert.ToInt32(txtTargetVisit.Text),
                    Convert.ToDecimal(txtCurrentWeight.Text), Convert.ToDecimal(txtTargetWeight.Text));

                ShowLoading(false);
                // A null result ends the submit silently, with no alert.
                if (result != null)
                {
                    await Application.Current.MainPage.DisplayAlert("", result.Message, "Ok");
                }
            }
            catch (Exception ex)
            {
                ShowLoading(false);
                await Application.Current.MainPage.DisplayAlert("", ex.Message, "Ok");
            }
        }

        #region LoadingControls
        /// <summary>
        /// Both API paths call this, so the overlay and the indicator are always switched on and
        /// off together.
        /// </summary>
        public void ShowLoading(bool value)
        {
            LoadingForm.IsVisible = value;
            LoadingActivityIndicator.IsEnabled = value;
            LoadingActivityIndicator.IsRunning = value;
            LoadingActivityIndicator.IsVisible = value;
        }
        #endregion

        private void txtTargetVisit_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Empty text is accepted so the user can clear the field before typing a new value.
            if (string.IsNullOrEmpty(e.NewTextValue))
            {
                return;
            }
            int val;
            // On text that is not an integer, the entry is reset to its previous value, which this
            // handler had already accepted or left empty.
            if (!int.TryParse(e.NewTextValue, out val))
            {
                ((Entry)sender).Text = e.OldTextValue;
            }
        }

        private void txtCurrentWeight_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.NewTextValue))
            {
                return;
            }
            double val;
            if (!double.TryParse(e.NewTextValue, out val))
            {
                ((Entry)sender).Text = e.OldTextValue;
            }
        }

        private void txtTargetWeight_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.NewTextValue))
            {
                return;
            }
            double val;
            if (!double.TryParse(e.NewTextValue, out val))
            {
                ((Entry)sender).Text = e.OldTextValue;
            }
        }

        public async void GetGoalSetting()
        {
            try
            {
                ShowLoading(true);
                ApiService apiService = new ApiService();
                ResponseModels.GoalSettingResponseModel result = await apiService.GetGoalSetting();
                ShowLoading(false);
                // Each level of the response is checked, so a partial response leaves the entries
                // unchanged instead of throwing.
                if (result != null && result.Result != null && result.Result.GoalSetting != null)
                {
                    txtTargetVisit.Text = result.Result.GoalSetting.TargetVisitPerMonth.ToString() ?? "";
                    txtCurrentWeight.Text = result.Result.GoalSetting.CurrentWeight.ToString() ?? "";
                    txtTargetWeight.Text = result.Result.GoalSetting.TargetWeight.ToString() ?? "";
                }
            }
            catch (Exception ex)
            {
                ShowLoading(false);
                await Application.Current.MainPage.DisplayAlert("", ex.Message, "Ok");
            }
        }
    }
}
