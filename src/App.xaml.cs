/*
 * Starts the application: loads its XAML-defined part, then makes a new AppShell the main page.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PellaVik
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        public static bool IsLoggedIn;

        public App()
        {
            InitializeComponent();

            MainPage = new AppShell();
        }
    }
}
