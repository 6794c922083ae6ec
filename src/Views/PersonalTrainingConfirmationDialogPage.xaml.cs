using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PellaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PersonalTrainingConfirmationDialogPage : ContentPage

    {

        public PersonalTrainingConfirmationDialogPage()

        {

            InitializeComponent();

            SetLabels();
        }



        #region Button Actions



        async void btnViewBooking_Clicked(object sender, System.EventArgs e)

        {

            // The loop body runs exactly once (i is 2, then 1 fails the test). It removes the page
            // just below this one, so the following PopAsync lands two levels back. The stack
            // needs at least three pages here or the index goes out of range.
            for (int i = 2; i > 1; i--)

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

            // Any stored language other than "en" is shown in Arabic, and a missing preference
            // counts as English.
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
