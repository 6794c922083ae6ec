/*
 * A Xamarin.Forms page that collects a feedback type, subject and message, checks them in that
 * order, then sends them through ApiService.AddFeedBack while a loading overlay is shown. The
 * reply's message is displayed, and a successful reply clears the subject and message fields.
 */
using PellaVik.ResponseModels;
using PellaVik.Services;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PellaVik.Views
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RequestPage : ContentPage
    {
        public RequestPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            Title = "Request";
        }

        async void btnFeedbackSubmit(object sender, EventArgs e)
        {
            // Validation stops at the first missing field; whitespace-only text passes, since only
            // null and "" are rejected.
            if(pickerFeedbackType.SelectedItem == null)
            {
                
                await Application.Current.MainPage.DisplayAlert("", "Please select type", "Ok");
                return;
            }
            if (txtSubject.Text == null || txtSubject.Text=="")
            {
                await Application.Current.MainPage.DisplayAlert("", "Enter subject", "Ok");
                return;
            }
            if (txtMessage.Text == null || txtMessage.Text == "")
            {
                await Application.Current.MainPage.DisplayAlert("", "Enter message", "Ok");
                return;
            }

            ShowLoading(true);
            ApiService apiService = new ApiService();
            SimpleResponseModel result=  await apiService.AddFeedBack(pickerFeedbackType.SelectedItem.ToString(), txtSubject.Text, txtMessage.Text);
            ShowLoading(false);

            // A null result shows no alert and leaves the fields as they are.
            if (result!=null)
            {
                await Application.Current.MainPage.DisplayAlert("", result.Message, "Ok");
                // Success is nullable, and null counts as failure, so the fields are kept.
                if (result.Success.GetValueOrDefault())
                {
                    // The picker selection stays, so another request of the same type needs only
                    // new text.
                    txtMessage.Text = "";
                    txtSubject.Text = "";
                }
            }
           

        }


        /// <summary>
        /// One flag drives both the overlay and the spinner, keeping them in step.
        /// </summary>
        public void ShowLoading(bool value)
        {
            LoadingForm.IsVisible = value;
            LoadingActivityIndicator.IsEnabled = value;
            LoadingActivityIndicator.IsRunning = value;
            LoadingActivityIndicator.IsVisible = value;
        }
    }
}
