/*
 * Code-behind for a Xamarin.Forms page that has no logic of its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrateTec.School_Software.Students
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Aadhar_Card_Scanner_Students : ContentPage
    {
        public Aadhar_Card_Scanner_Students()
        {
            // Builds the controls declared in the matching XAML file.
            InitializeComponent();
        }
    }
}
