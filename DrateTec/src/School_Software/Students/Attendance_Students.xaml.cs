/*
 * A Xamarin.Forms page whose XAML is compiled at build time and which has no added code.
 */
using DrateTec.App_Classes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrateTec.School_Software.Students
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Attendance_Students : ContentPage
    {
        public Attendance_Students()
        {
            // Creates the page's XAML-declared elements.
            InitializeComponent();
        }
    }
}
