/*
 * Handles the password-reset screen: the button handler checks the entered mobile number, reads a
 * stored Firebase ID from Android shared preferences, sends both to a web API as a GET request and
 * shows the server's decoded reply in an alert. The activity indicator is shown on entry and
 * hidden before every alert on each exit path.
 */
using System;
using Newtonsoft.Json;
using System.Net.Http;
using DrateTec.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace DrateTec
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Forgot_Password : ContentPage
    {
        public Forgot_Password()
        {
            InitializeComponent();
        }
        private async void Send_Password_Clicked(object sender, EventArgs args)
        {
            ActivityIndicator1.IsVisible = true;
            Validator obj_Validator = new Validator();
            string Firebase_ID;
            // The null check must come before the Trim call below, which would throw on a null
            // Text.
            if (TextBox1.Text == null)
            {
                ActivityIndicator1.IsVisible = false;
                await DisplayAlert("Invalid Login Details", "All Field are compulsore", "Ok"); return;
            }
            if (TextBox1.Text.Trim().Length == 0)
            {
                // Whitespace-only input is cleared so the box shows empty after the alert.
                TextBox1.Text = "";
                ActivityIndicator1.IsVisible = false;
                await DisplayAlert("Invalid Login Details", "All Field are compulsore", "Ok"); return;
            }
            else if (!obj_Validator.valiate_mobile_number(TextBox1.Text))
            {
                ActivityIndicator1.IsVisible = false;
                await DisplayAlert("Invalid Login Details", "Invalid Mobile Number", "Ok"); return;
            }
            try
            {
                // Any exception while reading preferences leaves the ID null, which selects the
                // fallback request below.
                var prefs = Android.App.Application.Context.GetSharedPreferences("FirebaseID", Android.Content.FileCreationMode.Private);
                Firebase_ID = prefs.GetString("FirebaseID", null);
            }
            catch
            {
                Firebase_ID = null;
            }
            using HttpClient httpClient = new HttpClient();
            // A request exceeding 15 seconds throws and ends in the catch with the connection
            // alert.
            httpClient.Timeout =
TimeSpan.FromSeconds(15);
            try
            {
                string response = "";
                if (Firebase_ID == null)
                {
                    // The Email_ID parameter carries the mobile number; with no stored ID the
                    // literal "demo" is sent instead.
                    response = await httpClient.GetStringAsync("http://portal.example/SchoolAppAPI/api/Log_In/Send_Password?Email_ID=" + TextBox1.Text + "&Firebase_ID=demo");
                }
                else
                {
                    response = await httpClient.GetStringAsync("http://portal.example/SchoolAppAPI/api/Log_In/Send_Password?Email_ID=" + TextBox1.Text + "&Firebase_ID=" + Firebase_ID);
                }
                // The reply is JSON; deserializing then calling ToString turns a quoted JSON
                // string into plain text for the alert.
                response = JsonConvert.DeserializeObject(response).ToString();
                ActivityIndicator1.IsVisible = false;
                await DisplayAlert("Forgot Password", response, "Ok");
                return;
            }
            catch
            {
                ActivityIndicator1.IsVisible = false;
                await DisplayAlert("Unable to connect.", "Unable to connect. Please check your internet connection.", "Ok");
                return;
            }
        }
    }
}
