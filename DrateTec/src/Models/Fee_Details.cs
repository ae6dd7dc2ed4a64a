/*
 * Holds a fee receipt's number, date and amount, all as strings.
 */
using System;
using Xamarin.Forms;

namespace DrateTec.Models
{
    public class Fee_Details
    {
        public String Receipt_No, Receipt_Date, Amount;

        public Fee_Details()
        {

        }
  
    }
}
