/*
 * Xamarin.Forms page whose layout and content come wholly from XAML, loaded at construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrateTec
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Principals_Desk : ContentPage
	{
		public Principals_Desk()
		{
			InitializeComponent();
		}
	}
}
