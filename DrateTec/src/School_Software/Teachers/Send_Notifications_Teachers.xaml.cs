/*
 * Declares a Xamarin.Forms page whose only code step is loading its XAML-described interface.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DrateTec.App_Classes;

namespace DrateTec.School_Software.Teachers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Send_Notifications_Teachers : ContentPage
    {
        public Send_Notifications_Teachers()
        {
            // Instantiates the XAML tree; skipping it would leave the page with no content.
            InitializeComponent();
        }
    }
}
