/*
 * A Xamarin.Forms page that is defined entirely by its XAML, with no code-side behavior.
 */
using DrateTec.App_Classes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrateTec.School_Software.Students
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Fees_Students : ContentPage
    {
        public Fees_Students()
        {
            // Loads the compiled XAML tree.
            InitializeComponent();
        }
    }
}
