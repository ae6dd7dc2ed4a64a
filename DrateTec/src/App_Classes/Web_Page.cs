using Xamarin.Forms;

namespace DrateTec.App_Classes
{
    /// <summary>
    /// Adds no members, so it behaves as a plain WebView.
    /// </summary>
    public class Web_Page : WebView
    {
        public Web_Page()
        {

        }
    }
}
