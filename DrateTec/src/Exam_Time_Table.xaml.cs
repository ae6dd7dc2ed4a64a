/*
 * A content page with no code-side behavior; the constructor just builds the layout declared in
 * its XAML.
 */
using DrateTec.App_Classes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrateTec
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Exam_Time_Table : ContentPage
    {
        public Exam_Time_Table()
        {
            InitializeComponent();
        }
    }
}
