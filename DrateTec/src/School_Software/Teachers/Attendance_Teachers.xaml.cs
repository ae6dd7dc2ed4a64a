/*
 * Shows a Xamarin.Forms page whose whole layout and behaviour come from its paired XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DrateTec.App_Classes;

namespace DrateTec.School_Software.Teachers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Attendance_Teachers : ContentPage
    {
        public Attendance_Teachers()
        {
            // Builds the XAML layout; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
