/*
 * Lets a teacher request a password reset by mobile number: the input is checked, then the number
 * and a stored Firebase ID are sent to the server with a GET request. The server's reply is shown
 * to the user. The activity indicator stays visible while the request runs and is hidden on every
 * path.
 */
using Android;
using Android.App;
using Android.Content;
using System;
using System.Net.Http;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrateTec {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Teachers_Forgot_Password : ContentPage {
        
        public Teachers_Forgot_Password() {
            InitializeComponent();
        }
        
        //When clicking the Send Password button. This will request the server to send the updated password
        private async void Send_Password_Clicked(object sender, EventArgs args)
        {
            // Each branch below hides the indicator before its alert, so the alert never appears
            // over a spinning indicator.
            ActivityIndicator1.IsVisible = true;

            Models.Validator validator = new Models.Validator();

            // The null check comes first because Text is null when nothing was typed, and calling
            // Trim on null would throw.
            if (TextBox1.Text == null)
            {
                ActivityIndicator1.IsVisible = false;
                await DisplayAlert("Invalid Login Details", "All Field are compulsore", "Ok");
            }
            else if (TextBox1.Text.Trim().Length == 0)
            {
                // Whitespace-only input is cleared so the field shows as empty when the alert
                // appears.
                TextBox1.Text = "";
                ActivityIndicator1.IsVisible = false;
                await DisplayAlert("Invalid Login Details", "All Field are compulsore", "Ok");
            }
            else if (!validator.valiate_mobile_number(TextBox1.Text))
            {
                ActivityIndicator1.IsVisible = false;
                await DisplayAlert("Invalid Login Details", "Invalid Mobile Number", "Ok");
            }
            else
            {
                string Firebase_ID = null;

                //Get Firebase ID
                try
                {
                    // Any failure reading the preferences is ignored, which leaves Firebase_ID
                    // null.
                    Firebase_ID = Android.App.Application.Context.GetSharedPreferences("FirebaseID", FileCreationMode.Private).
                        GetString("FirebaseID", null);
                }
                catch { }

                using var client = new HttpClient();
                client.Timeout = TimeSpan.FromSeconds(15);
                try
                {
                    var response = "";
                    // When no ID is stored, the literal demo is sent in its place.
                    if (Firebase_ID == null)
                        response = await client.GetStringAsync("http://school-api.example/SchoolAppAPI/api/Log_In/Teachers_Send_Password?" +
                            "Mobile_No=" + TextBox1.Text + "&Firebase_ID=demo");
                    else
                        response = await client.GetStringAsync("http://school-api.example/SchoolAppAPI/api/Log_In/Teachers_Send_Password?" +
                            "Mobile_No=" + TextBox1.Text + "&Firebase_ID=" + Firebase_ID);

                    // The body is JSON, so a JSON string such as "Sent" becomes the plain text
                    // Sent for the alert.
                    response = Newtonsoft.Json.JsonConvert.DeserializeObject(response).ToString();

                    ActivityIndicator1.IsVisible = false;

                    await DisplayAlert("Forgot Password", response, "Ok");
                }
                catch
                {
                    // Timeouts after 15 seconds, network errors and JSON parse failures all end up
                    // here and show the same connection message.
                    ActivityIndicator1.IsVisible = false;
                    await DisplayAlert("Unable to connect.", "Unable to connect. Please check your internet connection.", "Ok");
                }
            }

            ActivityIndicator1.IsVisible = false;
        }
    }
}
