/*
 * Subclasses the DatePicker control and adds no behaviour of its own.
 */
using Xamarin.Forms;
using Android.OS;
using System.Runtime.CompilerServices;

namespace DrateTec.App_Classes
{
    public class Date_Selector : DatePicker
    {
        public Date_Selector()
        {
        }
    }
}
