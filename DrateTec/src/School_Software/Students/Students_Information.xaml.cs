/*
 * Code-behind for a Xamarin.Forms page that is made up only of its XAML markup.
 */
using DrateTec.App_Classes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrateTec.School_Software.Students
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Students_Information : ContentPage
    {
        public Students_Information()
        {
            // Builds the declared view hierarchy.
            InitializeComponent();
        }
    }
}
