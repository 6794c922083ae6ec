/*
 * Code-behind for a XAML-compiled Xamarin.Forms page whose constructor only builds the layout
 * declared in markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Xamarin.Essentials;
using System.Net.Http;
using Newtonsoft.Json;

namespace PellaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InbodyPage : ContentPage
    {
        public InbodyPage()
        {
            // Builds the controls declared in the page's XAML; without this call the page stays
            // empty.
            InitializeComponent();
        }
    }
}
