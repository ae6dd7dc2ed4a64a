using Xamarin.Forms;

namespace DrateTec.App_Classes
{
    /// <summary>
    /// Adds no members, so it behaves as a plain Button.
    /// </summary>
    public class Blue_Button : Button
    {
        public Blue_Button()
        {

        }
    }
}
