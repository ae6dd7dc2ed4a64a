/*
 * Subclasses the single-line Entry control and adds no behaviour of its own.
 */
using Xamarin.Forms;

namespace DrateTec.App_Classes
{
    public class White_Text_Box : Entry
    {
        public White_Text_Box()
        {

        }
    }
}
