/*
 * Shows a purchase confirmation screen for a chosen training package, with the tab bar hidden,
 * localized labels and a loading overlay. The constructor that takes a model fills in the package
 * description and price before setting the labels. The parameterless constructor leaves those
 * fields as the XAML defines them. Each time the page appears, its container is sized to the
 * screen width in device-independent units.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PellaVik.ResponseModels;
using PellaVik.Services;

namespace PellaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GxBuyConfirmationPage : ContentPage
    {
        /// <summary>
        /// Stays null after the parameterless constructor, so FillData relies on the model
        /// constructor having run first.
        /// </summary>
        private BuyTrainingSessionModel _BuyTrainingSessionModel;

        public GxBuyConfirmationPage()
        {
            InitializeComponent();
            SetLabels();
            Shell.SetTabBarIsVisible(this, false);
        }

        public GxBuyConfirmationPage(BuyTrainingSessionModel model)
        {
            InitializeComponent();
            _BuyTrainingSessionModel = model;
            Shell.SetTabBarIsVisible(this, false);
            FillData();
            SetLabels();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();

            var mainDisplayInfo = DeviceDisplay.MainDisplayInfo;
            // Pixel width divided by density gives device-independent units; for example, 1080 px
            // at density 3 gives 360.
            var width = (mainDisplayInfo.Width / mainDisplayInfo.Density);

            pnlContainer.WidthRequest = width;
        }

        public void FillData()
        {
            txtSelectedPackage.Text = _BuyTrainingSessionModel.SelectedItem.Description;
            txtPrice.Text = _BuyTrainingSessionModel.SelectedItem.PosPrice.ToString();
        }

        public void SetLabels()
        {
            // Any stored language other than "en" selects the Arabic strings and right-to-left
            // layout; with nothing stored, the default "en" applies.
            if (Preferences.Get("LanguageSelected", "en") != "en")
            {
                this.FlowDirection = FlowDirection.RightToLeft;

                this.lblBuyClass.Text = LanguageUtility.BuyClass_ar;
                this.lblSelectedPackage.Text = LanguageUtility.SelectedPackage_ar;
                this.lblPrice.Text = LanguageUtility.Price_ar;
                this.lblSelectCardType.Text = LanguageUtility.SelectCardType_ar;
                this.pickerSelectCardType.Title = LanguageUtility.SelectCardType_ar;              
                this.btnProceedToPayment.Text = LanguageUtility.ProceedToPayment_ar;
            }
            else
            {
                this.FlowDirection = FlowDirection.LeftToRight;

                this.lblBuyClass.Text = LanguageUtility.BuyClass_en;
                this.lblSelectedPackage.Text = LanguageUtility.SelectedPackage_en;
                this.lblPrice.Text = LanguageUtility.Price_en;
                this.lblSelectCardType.Text = LanguageUtility.SelectCardType_en;
                this.pickerSelectCardType.Title = LanguageUtility.SelectCardType_en;
                this.btnProceedToPayment.Text = LanguageUtility.ProceedToPayment_en;
            }
        }

        /// <summary>
        /// Sets the overlay and every activity-indicator flag from one value, so the spinner shows,
        /// runs and hides together with the overlay.
        /// </summary>
        public void ShowLoading(bool value)
        {
            LoadingForm.IsVisible = value;
            LoadingActivityIndicator.IsEnabled = value;
            LoadingActivityIndicator.IsRunning = value;
            LoadingActivityIndicator.IsVisible = value;
        }

        private void btnProceedToPayment_Clicked(object sender, EventArgs e)
        {
        }
    }
}
