using PellaVik.ResponseModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PellaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GxClassBookingConfirmationDialogPage : ContentPage
    {
        public GxClassBookingConfirmationDialogPage(GxSlotList gxSlotList)
        {
            InitializeComponent();
            SetLabels();
        }

        #region Button Actions

        async void btnViewBooking_Clicked(object sender, System.EventArgs e)
        {
            // Removes the confirmation and booking pages below this one, so the PopAsync lands
            // back on GxClassPage.
            for (int i = 3; i > 1; i--)
            {
                Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
            }
            await Navigation.PopAsync();
        }

        #endregion

        protected override void OnAppearing()
        {
            base.OnAppearing();
            Shell.SetTabBarIsVisible(this, false);
            Shell.SetNavBarIsVisible(this, false);
        }

        public void SetLabels()
        {
            if (Xamarin.Essentials.Preferences.Get("LanguageSelected", "en") != "en")
            {
                FlowDirection = FlowDirection.RightToLeft;
                btnViewBooking.Text = PellaVik.Services.LanguageUtility.ViewBookings_ar;
            }
            else
            {
                FlowDirection = FlowDirection.LeftToRight;
                btnViewBooking.Text = PellaVik.Services.LanguageUtility.ViewBookings_en;
            }
        }
    }
}
