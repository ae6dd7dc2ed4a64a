/*
 * Declares a Xamarin.Forms page that only loads its layout from the XAML it is paired with.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DrateTec.App_Classes;

namespace DrateTec.School_Software.Teachers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Change_Password_Teachers : ContentPage
    {
        public Change_Password_Teachers()
        {
            // Must stay first, since XAML-named elements do not exist before it runs.
            InitializeComponent();
        }
    }
}
