/*
 * A Xamarin.Forms content page whose code does nothing beyond loading the layout defined in its
 * XAML.
 */
using DrateTec.App_Classes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrateTec.School_Software.Teachers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Weekly_Time_Table_Teachers : ContentPage
    {
        public Weekly_Time_Table_Teachers()
        {
            // Builds the XAML-declared controls before the page is shown.
            InitializeComponent();
        }
    }
}
