/*
 * Menu page in which each tapped button either pushes a new detail page onto the navigation stack
 * or, for one button, tries to open an external app through a custom URI scheme. Every handler is
 * an async void event handler that awaits its navigation or launch.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PellaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FitTrackerPage : ContentPage
    {
        public FitTrackerPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The title is set each time the page appears, not just once in the constructor.
            Title = "Fit Tracker";
        }

        async void OnPersonalTrainingButtonTapped(object sender, EventArgs e)
        {
            // Each tap builds a fresh page instance, so quick repeated taps can push more than one
            // copy.
            await Navigation.PushAsync(new BookVisitPage());
        }

        async void OnGroupTrainingButtonTapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new GroupTrainingPage());
        }

        async void OnGxClassButtonTapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new GxClassPage());
        }

        async void OnMassageButtonTapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new MassagePage());
        }

        async void OnCryoButtonTapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new CryoPage());
        }

        async void OnInbodyButtonTapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new InbodyPage());
        }

        async void OnMyzoneButtonTapped(object sender, EventArgs e)
        {
            var streamUri = new Uri("myzone://open/EffortStream");

            // TryOpenAsync returns false when no installed app handles the scheme, and that case
            // falls through to the alert below.
            var launched = await Launcher.TryOpenAsync(streamUri);
            if (!launched)
            {
                // The alert is shown on the application's main page rather than on this page.
                await Application.Current.MainPage.DisplayAlert("", "Please install Myzone App", "Ok");

            }

        }

        async void OnGoalSettingButtonTapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new GoalSettingPage());
        }
    }
}
