/*
 * Supplies a Xamarin.Forms page whose entire interface is declared in its paired XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DrateTec.App_Classes;

namespace DrateTec.School_Software.Teachers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Upload_Homework_Teachers : ContentPage
    {
        public Upload_Homework_Teachers()
        {
            // Loads the XAML layout; code referencing its named elements must come after it.
            InitializeComponent();
        }
    }
}
