/*
 * A Xamarin.Forms content page that has no fields, handlers or logic beyond loading its XAML.
 */
using DrateTec.App_Classes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrateTec.School_Software.Students
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Result_Students : ContentPage
    {
        public Result_Students()
        {
            // Builds the page from its compiled XAML.
            InitializeComponent();
        }
    }
}
