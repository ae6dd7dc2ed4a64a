/*
 * A content page whose constructor only loads its compiled XAML layout, with no other logic.
 */
using DrateTec.App_Classes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrateTec
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App_Update : ContentPage
    {
        public App_Update()
        {
            InitializeComponent();
        }
    }
}
