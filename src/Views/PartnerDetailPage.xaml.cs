/*
 * Shows one partner's details: the constructor taking a partner hides the Shell tab bar, titles
 * the page with the partner's name and binds the XAML to that partner.
 */
using PellaVik.ResponseModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PellaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PartnerDetailPage : ContentPage
    {
        /// <summary>
        /// This constructor leaves the title, tab bar and binding context at their defaults.
        /// </summary>
        public PartnerDetailPage()
        {
            InitializeComponent();
        }
        public PartnerDetailPage(PartnerList partner)
        {
            InitializeComponent();
            Shell.SetTabBarIsVisible(this, false);
            Title = partner.PartnerName;
            BindingContext = partner;
        }
    }
}
