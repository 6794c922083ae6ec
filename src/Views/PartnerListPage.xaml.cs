/*
 * Shows a list of partners fetched from an API each time the page appears, with a loading overlay
 * during the request and a no-records label when nothing comes back. OnAppearing calls
 * GetPartnerList, which fills the collection view and keeps the list in a field. A tap on an item
 * looks that partner up in the field by id and pushes a detail page for it.
 */
using PellaVik.ResponseModels;
using PellaVik.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PellaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PartnerListPage : ContentPage
    {
        /// <summary>
        /// Holds the last loaded list; the tap handler searches it by id.
        /// </summary>
        private List<PartnerList> partnerList;

        public PartnerListPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()

        {
            base.OnAppearing();
            Title = "Partners";
            // Reloads on every appearance, including when navigating back from the detail page.
            GetPartnerList();
        }

        public async void GetPartnerList()
        {
            try
            {
                lblNoRecordFound.IsVisible = false;
                ShowLoading(true);

                ApiService apiService = new ApiService();
                PartnerPageResponseModel partnerResponse = await apiService.GetPartnerList();

                // The overlay is hidden before the null check so it clears on both branches.
                ShowLoading(false);
                if (partnerResponse != null)
                {

                    partnerList = partnerResponse.PartnerPageModel.PartnerList;
                    cvPartnerList.ItemsSource = partnerList;
                    // Height grows 140 per item, so five partners give 700.
                    cvPartnerList.HeightRequest = (partnerList.Count() * 140);

                    if (partnerList.Count() == 0)
                    {
                        lblNoRecordFound.IsVisible = true;
                    }
                }
                else
                {
                    lblNoRecordFound.IsVisible = true;
                }
            }
            catch (Exception ex)
            {
                // Hides the overlay first so a failed request does not leave the spinner running
                // behind the alert.
                ShowLoading(false);
                await App.Current.MainPage.DisplayAlert("", ex.Message, "Ok");
            }
        }


        public void ShowLoading(bool value)
        {
            LoadingForm.IsVisible = value;
            LoadingActivityIndicator.IsEnabled = value;
            LoadingActivityIndicator.IsRunning = value;
            LoadingActivityIndicator.IsVisible = value;
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            TappedEventArgs args = e as TappedEventArgs;
            if (args != null)
            {
                // The tap's parameter carries the partner id, converted to a long to compare with
                // PartnerId.
                var selectedPartner = partnerList.FirstOrDefault(x => x.PartnerId == Convert.ToInt64(args.Parameter));
                Shell.Current.Navigation.PushAsync(new PartnerDetailPage(selectedPartner));
            }

        }
    }
}
