/*
 * Provides a Xamarin.Forms page that only constructs the layout given in its XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DrateTec.App_Classes;

namespace DrateTec.School_Software.Teachers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Send_SMS_Teachers : ContentPage
    {
        public Send_SMS_Teachers()
        {
            // Populates the page from XAML before any caller can use it.
            InitializeComponent();
        }
    }
}
