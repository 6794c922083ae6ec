/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time, then loaded by the
 * constructor.
 */
namespace PellaVik.Views
{
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class TestContentPage : ContentPage
{
public TestContentPage()
{
InitializeComponent();
}
}
}
