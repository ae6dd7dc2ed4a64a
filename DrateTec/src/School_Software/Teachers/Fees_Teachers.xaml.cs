/*
 * Defines a Xamarin.Forms page with no logic beyond loading its XAML-declared layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DrateTec.App_Classes;

namespace DrateTec.School_Software.Teachers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Fees_Teachers : ContentPage
    {
        public Fees_Teachers()
        {
            // Loads the XAML here; nothing added earlier can reach its named elements.
            InitializeComponent();
        }
    }
}
