/*
 * Each time the page appears, it fetches notifications through ApiService and binds the returned
 * list to the collection view. A thrown exception is shown to the user as an alert.
 */
using PellaVik.ResponseModels;
using PellaVik.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PellaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationListPage : ContentPage
    {
        /// <summary>
        /// Starts empty and is swapped for the response's Result list on each successful fetch.
        /// </summary>
        List<NotificationModel> notifications = new List<NotificationModel>();

        public NotificationListPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs on every appearance, so the list is re-fetched each time the page is shown.
        /// </summary>
        protected async override void OnAppearing()
        {
            base.OnAppearing();
            Title = "Notifications";
            await GetNotifications();
        }

        public async Task<bool> GetNotifications()
        {
            try
            {
                ApiService apiService = new ApiService();
                NotificationResponseModel response = await apiService.GetAllNotification();
                // A null response leaves the previously bound items in place.
                if (response != null)
                {
                    notifications = response.Result;
                    cvNotificationList.ItemsSource = notifications;
                }
            }
            catch (Exception ex)
            {
                // The alert has an empty title and is raised on the application's main page, not
                // on this page.
                await Application.Current.MainPage.DisplayAlert("", ex.Message, "Ok");
                return false;
            }
            // Returns true even when the call returned null; false only when it threw.
            return true;
        }
    }
}
