using PellaVik.ResponseModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PellaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TrainerProfileDetailPage : ContentPage
    {
        public TrainerProfileDetailPage(EmployeeDetail trainer)
        {
            InitializeComponent();
            Shell.SetTabBarIsVisible(this, false);
            Title = trainer.DisplayEmployeeName;
            // XAML binds the image, name and description to this trainer's fields.
            BindingContext = trainer;
        }
    }
}
