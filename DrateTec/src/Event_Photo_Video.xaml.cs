/*
 * A content page that only loads its compiled XAML layout; all of its content comes from the
 * markup.
 */
using DrateTec.App_Classes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrateTec
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Event_Photo_Video : ContentPage
    {
        public Event_Photo_Video()
        {
            InitializeComponent();
        }
    }
}
