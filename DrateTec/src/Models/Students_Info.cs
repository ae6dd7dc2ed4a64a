/*
 * Holds one student's record as public string fields, so dates, measurements and identity numbers
 * are all kept as text. The empty constructor leaves every field null until it is assigned.
 */
using System;
using Xamarin.Forms;

namespace DrateTec.Models
{
    public class Students_Info
    {
        public String Students_Name, Class, Division, Roll_No, SMS_Contact_No, Permenant_Address, Residential_Address, Mothers_Name, Fathers_Name, Mothers_Mobile_No, Fathers_Mobile_No, Gender, Religion, Caste, Sub_Caste, Date_of_Birth, Email_ID, Place_of_Birth, Blood_Group, Height_in_CM, Weight_in_KG, Last_School_Attended, Nationality, Students_Aadhar_Card_No, Fathers_Aadhar_Card_No, Mothers_Aadhar_Card_No, Bus_No;

        public Students_Info()
        {

        }
  
    }
}
