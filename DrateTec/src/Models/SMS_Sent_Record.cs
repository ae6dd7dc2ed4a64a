/*
 * Holds one sent SMS's date, recipient and message, as strings.
 */
using System;
using Xamarin.Forms;

namespace DrateTec.Models
{
    public class SMS_Sent_Record
    {
        public String Date, SMS_Sent_To, Message;

        public SMS_Sent_Record()
        {

        }
  
    }
}
