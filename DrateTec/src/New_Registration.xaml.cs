/*
 * Xamarin.Forms page whose constructor only builds its controls from the paired XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrateTec
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class New_Registration : ContentPage
	{
		public New_Registration()
		{
			InitializeComponent();
		}
	}
}
