/*
 * Presents a Xamarin.Forms page whose content is entirely declared in its XAML file.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DrateTec.App_Classes;

namespace DrateTec.School_Software.Teachers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Personal_Messages_Teachers : ContentPage
    {
        public Personal_Messages_Teachers()
        {
            // Creates the XAML elements; any later code touching them must follow this call.
            InitializeComponent();
        }
    }
}
