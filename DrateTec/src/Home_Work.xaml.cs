/*
 * Xamarin.Forms page whose layout is loaded from compiled XAML.
 */
using Xamarin.Forms.Xaml;

namespace DrateTec
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Home_Work : Xamarin.Forms.ContentPage
	{
		public Home_Work()
		{
			// Builds the XAML controls; they exist only after this call.
			InitializeComponent();
		}
	}
}
