/*
 * Points the page's WebView at the portal's Default.aspx and rebuilds the query string from login
 * values in Application.Current.Properties each time the page appears. The parent login flag is
 * checked before the teacher flag, so if both are stored the parent values are used. With neither
 * flag, only a Version parameter is sent. Nothing here writes Properties, so other code must store
 * these values before the page is shown.
 */
using DrateTec.App_Classes;
using System;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace DrateTec
{
    public partial class Default : ContentPage
    {
        public Default()
        {
            InitializeComponent();
            
        }

        /// <summary>
        /// Runs on every appearance, not just once, so a login or logout saved to Properties since
        /// the last visit changes the URL loaded next time.
        /// </summary>
        protected override void OnAppearing()
        {
            // The mere presence of this key selects the branch; its value is not tested, only
            // copied into the query string as Logged_In_Parents.
            if (Xamarin.Forms.Application.Current.Properties.ContainsKey("Logged_In_Parents"))
            {
                // Each read uses the indexer, so a key missing from Properties throws
                // KeyNotFoundException and a stored null throws on ToString; every key below must
                // be saved along with the flag.
                String G = Xamarin.Forms.Application.Current.Properties["General_Registration_No"].ToString();
                String S = Xamarin.Forms.Application.Current.Properties["Students_Name"].ToString();
                String C = Xamarin.Forms.Application.Current.Properties["Class"].ToString();
                String D = Xamarin.Forms.Application.Current.Properties["Division"].ToString();
                String R = Xamarin.Forms.Application.Current.Properties["Roll_No"].ToString();
                String CC = Xamarin.Forms.Application.Current.Properties["Course_Name"].ToString();
                String P = Xamarin.Forms.Application.Current.Properties["Password"].ToString();
                String P2 = Xamarin.Forms.Application.Current.Properties["Permenant_Student_ID"].ToString();
                String B = Xamarin.Forms.Application.Current.Properties["Bus_Number"].ToString();
                String SG = Xamarin.Forms.Application.Current.Properties["SMS_Groups"].ToString();
                String M = Xamarin.Forms.Application.Current.Properties["Mobile_No"].ToString();
                String L1 = Xamarin.Forms.Application.Current.Properties["Logged_In"].ToString();
                String L2 = Xamarin.Forms.Application.Current.Properties["Logged_In_Parents"].ToString();
                // Only the password goes through Uri.EscapeDataString, and the other values are
                // appended as stored; for example, a password "a&b" is sent as "a%26b".
                WebView1.Source = "http://school-portal.example/School_Software/App/Default.aspx?General_Registration_No=" + G + "&Students_Name=" + S + "&Class=" + C + "&Division=" + D + "&Roll_No=" + R + "&Course_Name=" + CC + "&Password=" + Uri.EscapeDataString(P) + "&Permenant_Student_ID=" + P2 + "&Bus_Number=" + B + "&SMS_Groups=" + SG + "&Mobile_No=" + M + "&Logged_In=" + L1 + "&Logged_In_Parents=" + L2;
            }
            else if (Xamarin.Forms.Application.Current.Properties.ContainsKey("Logged_In_Teachers"))
            {
                // Follows the same rules as the parent branch: every teacher key must exist in
                // Properties, and here the password and OTP are the values percent-encoded.
                String M = Xamarin.Forms.Application.Current.Properties["Teachers_Mobile_No"].ToString();
                String P = Xamarin.Forms.Application.Current.Properties["Teachers_Password"].ToString();
                String R = Xamarin.Forms.Application.Current.Properties["Teachers_Role"].ToString();
                String AC = Xamarin.Forms.Application.Current.Properties["Teachers_Access_To"].ToString();
                String CDS = Xamarin.Forms.Application.Current.Properties["Teachers_Class_Division_Subjects"].ToString();
                String N= Xamarin.Forms.Application.Current.Properties["Teachers_Notify"].ToString();
                String O = Xamarin.Forms.Application.Current.Properties["Teachers_OTP"].ToString();
                String SG = Xamarin.Forms.Application.Current.Properties["Teachers_SMS_Groups"].ToString();
                String L1 = Xamarin.Forms.Application.Current.Properties["Logged_In"].ToString();
                String L2 = Xamarin.Forms.Application.Current.Properties["Logged_In_Teachers"].ToString();
                WebView1.Source = "http://school-portal.example/School_Software/App/Default.aspx?Teachers_Mobile_No=" + M + "&Teachers_Password=" + Uri.EscapeDataString(P) + "&Teachers_Role=" + R + "&Teachers_Access_To=" + AC + "&Teachers_Class_Division_Subjects=" + CDS + "&Teachers_Notify=" + N + "&Teachers_OTP=" + Uri.EscapeDataString(O) + "&Teachers_SMS_Groups=" + SG + "&Logged_In=" + L1 + "&Logged_In_Teachers=" + L2;

            }
            else
            {
                // Used when neither login flag is stored in Properties.
                WebView1.Source = "http://school-portal.example/School_Software/App/Default.aspx?Version=5";
            }
        }




    } 


}
