/*
 * Event handlers for the dashboard page. Tapping the toolbar item pushes a MyCard page onto the
 * shell navigation stack. ErrorHandling shows an alert with a caught exception's message, or a
 * no-internet notice when the device lacks internet access.
 */
using FFImageLoading.Transformations;
using System;
using System.Runtime.InteropServices.ComTypes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PellaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DashboardPage : ContentPage
    {
        private async void ToolbarItem_Clicked(object sender, EventArgs e)
        {
            await Shell.Current.Navigation.PushAsync(new MyCard());
        }

        private void btnEditProfile_Clicked(object sender, EventArgs e)
        {
          
        }
        /// <summary>
        /// This method is async void, so callers cannot await the alert. The alert appears on the
        /// app's main page, which is not necessarily this page.
        /// </summary>
        public async void ErrorHandling(Exception ex)
        {
            // Any state other than full Internet, such as ConstrainedInternet or Local, counts as
            // offline. In that case the exception message is not shown.
            if (Xamarin.Essentials.Connectivity.NetworkAccess != Xamarin.Essentials.NetworkAccess.Internet)
            {
                await Application.Current.MainPage.DisplayAlert("", "No internet access", "Ok");
            }
            else
            {
                await Application.Current.MainPage.DisplayAlert("", ex.Message, "Ok");
            }

        }
    }
}
