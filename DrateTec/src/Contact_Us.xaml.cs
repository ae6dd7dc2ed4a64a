/*
 * A page defined entirely by its compiled XAML markup; the code-behind only calls
 * InitializeComponent.
 */
using DrateTec.App_Classes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrateTec
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Contact_Us : ContentPage
    {
        public Contact_Us()
        {
            InitializeComponent();
        }
    }
}
