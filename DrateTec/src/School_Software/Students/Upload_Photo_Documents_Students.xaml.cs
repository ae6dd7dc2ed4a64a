/*
 * Xamarin.Forms page code-behind that only loads its XAML-defined layout on construction.
 */
using DrateTec.App_Classes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrateTec.School_Software.Students
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Upload_Photo_Documents_Students : ContentPage
    {
        public Upload_Photo_Documents_Students()
        {
            // Without this call the page's XAML content is never built, so it shows nothing.
            InitializeComponent();
        }
    }
}
