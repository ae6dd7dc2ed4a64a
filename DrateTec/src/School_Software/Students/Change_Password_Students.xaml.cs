/*
 * A Xamarin.Forms content page that only loads its XAML layout and handles no input in code.
 */
using DrateTec.App_Classes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrateTec.School_Software.Students
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Change_Password_Students : ContentPage
    {
        public Change_Password_Students()
        {
            // Named XAML elements exist only after this call.
            InitializeComponent();
        }
    }
}
