/*
 * Holds a notice's date, audience and text, all as plain strings.
 */
using System;
using Xamarin.Forms;

namespace DrateTec.Models
{
    public class Home_Work_Lesson_Planning
    {
        public String Notice_Date, Notice_For, Notice;

        public Home_Work_Lesson_Planning()
        {

        }



    }
}
