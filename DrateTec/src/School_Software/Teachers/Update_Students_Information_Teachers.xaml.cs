/*
 * Defines a Xamarin.Forms page that only builds the interface declared in the XAML file beside it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DrateTec.App_Classes;

namespace DrateTec.School_Software.Teachers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Update_Students_Information_Teachers : ContentPage
    {
        public Update_Students_Information_Teachers()
        {
            // Creates every XAML element; new constructor logic that uses them belongs after this
            // line.
            InitializeComponent();
        }
    }
}
