/*
 * Hosts the app's flyout shell, refreshing the member name and e-mail labels after every
 * navigation. Each page menu handler hides the tab and nav bars and closes the flyout before
 * pushing its page; logout instead clears the login state and routes to the login page.
 */
using System;
using System.Collections.Generic;
using PellaVik.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PellaVik
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AppShell : Shell
    {
        public AppShell()
        {
            // Builds the XAML tree, including the labels that OnNavigated writes, so it must run
            // first.
            InitializeComponent();
        }

        protected override void OnNavigated(ShellNavigatedEventArgs args)
        {
            base.OnNavigated(args);

            // Name and e-mail are read after each navigation, so a login in the same shell
            // instance shows the new member; an empty default shows blank labels.
            lblCustomerName.Text = Preferences.Get("CustomerName", "");
            lblCustomerEmail.Text = Preferences.Get("CustomerEmail", "");
        }

        async void OnMenuItemClicked(object sender, EventArgs e)
        {
            // Clears both the stored token and the in-memory login flag before leaving.
            Preferences.Remove("Token");
            App.IsLoggedIn = false;

            this.FlyoutIsPresented = false;
            Shell.SetTabBarIsVisible(this, false);
            Shell.SetNavBarIsVisible(this, false);

            // The leading "//" makes this an absolute route, which replaces the current navigation
            // stack instead of pushing onto it.
            await Shell.Current.GoToAsync("//LoginPage");
        }

        async void OnMenuRequestClicked(object sender, EventArgs e)
        {
            Shell.SetTabBarIsVisible(this, false);
            Shell.SetNavBarIsVisible(this, false);
            this.FlyoutIsPresented = false;
            // Pushed onto the current shell's stack, so back navigation returns to the page that
            // was showing.
            await Shell.Current.Navigation.PushAsync(new RequestPage());
        }

        async void OnMenuReferAFriendClicked(object sender, EventArgs e)
        {
            Shell.SetTabBarIsVisible(this, false);
            Shell.SetNavBarIsVisible(this, false);
            this.FlyoutIsPresented = false;
            await Shell.Current.Navigation.PushAsync(new ReferAFriendPage());
        }

        async void OnMenuPersonalTrainingClicked(object sender, EventArgs e)
        {
            Shell.SetTabBarIsVisible(this, false);
            Shell.SetNavBarIsVisible(this, false);
            this.FlyoutIsPresented = false;
            // "PT" and "GX" select the list variant.
            await Shell.Current.Navigation.PushAsync(new TrainerListPage("PT"));
        }

        async void OnMenuGroupExerciseClicked(object sender, EventArgs e)
        {
            Shell.SetTabBarIsVisible(this, false);
            Shell.SetNavBarIsVisible(this, false);
            this.FlyoutIsPresented = false;
            // Opens the same list page as personal training, in its "GX" variant.
            await Shell.Current.Navigation.PushAsync(new TrainerListPage("GX"));
        }

    }
}
