/*
 * A Xamarin.Forms page with no code-side behavior, whose layout is compiled from XAML at build
 * time.
 */
using DrateTec.App_Classes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrateTec.School_Software.Teachers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Upload_School_Notices_Teachers : ContentPage
    {
        public Upload_School_Notices_Teachers()
        {
            // Builds the page's controls from the XAML.
            InitializeComponent();
        }
    }
}
