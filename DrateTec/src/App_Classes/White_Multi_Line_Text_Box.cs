/*
 * Subclasses the multi-line Editor control and adds no behaviour of its own.
 */
using Xamarin.Forms;

namespace DrateTec.App_Classes
{
    public class White_Multi_Line_Text_Box : Editor
    {
        public White_Multi_Line_Text_Box()
        {

        }
    }
}
