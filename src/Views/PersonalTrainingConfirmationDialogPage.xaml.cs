using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PellaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PersonalTrainingConfirmationDialogPage : ContentPage

    {
        // Where the View Bookings loop starts; a page built for a longer stack starts it higher.
        readonly int loopStart = 2;

        public PersonalTrainingConfirmationDialogPage()

        {

            InitializeComponent();

            SetLabels();
        }

        protected PersonalTrainingConfirmationDialogPage(int loopStart) : this()
        {
            this.loopStart = loopStart;
        }



        #region Button Actions



        async void btnViewBooking_Clicked(object sender, System.EventArgs e)

        {

            // The loop body runs loopStart - 1 times (once for the default 2). Each run removes
            // the page just below this one, so the following PopAsync lands that many levels
            // further back. The stack needs at least loopStart + 1 pages here or the index goes
            // out of range.
            for (int i = loopStart; i > 1; i--)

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
