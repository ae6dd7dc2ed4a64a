/*
 * Xamarin.Forms page with no code logic; the constructor just loads its XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrateTec
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class No_Internet : ContentPage
	{
		public No_Internet()
		{
			InitializeComponent();
		}
	}
}
