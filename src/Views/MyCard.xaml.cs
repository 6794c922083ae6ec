/*
 * Displays the saved customer name and a barcode of the membership number from device preferences,
 * reloading both each time the page appears, with the Shell tab bar hidden.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PellaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyCard : ContentPage
    {
        public MyCard()
        {
            InitializeComponent();
            Shell.SetTabBarIsVisible(this, false);
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            Shell.SetTabBarIsVisible(this, false);
            this.Title = "Access Card";
            // If either key was never saved, the empty-string default is used, so the label and
            // barcode value come out empty.
            lblCustomerName.Text = Preferences.Get("CustomerName", "");
            imgBarCode.BarcodeValue = Preferences.Get("MembershipNo", "");
        }
    }
}
