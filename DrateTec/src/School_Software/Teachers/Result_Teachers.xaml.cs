/*
 * Holds a Xamarin.Forms page that just builds its view from the paired XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DrateTec.App_Classes;

namespace DrateTec.School_Software.Teachers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Result_Teachers : ContentPage
    {
        public Result_Teachers()
        {
            // Builds the view from XAML, which was checked and compiled ahead of run time.
            InitializeComponent();
        }
    }
}
