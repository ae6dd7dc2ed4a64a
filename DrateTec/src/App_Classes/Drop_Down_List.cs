/*
 * Subclasses the Picker control and adds no behaviour of its own.
 */
using Xamarin.Forms;

namespace DrateTec.App_Classes
{
    public class Drop_Down_List : Picker
    {
        public Drop_Down_List()
        {
        }
    }
}
