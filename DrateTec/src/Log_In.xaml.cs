/*
 * Signs a parent in. The login handler checks the mobile number and password fields, gets a
 * Firebase token from Android shared preferences or, failing that, from the platform Firebase
 * service, and sends everything to the login web API. On a "Success" reply it splits the reply
 * text into student fields, saves them in Application.Current.Properties, subscribes to Firebase
 * topics and replaces the main page. Logged_In and Students_Info carry the parsed reply forward to
 * the subscription step. The other two handlers push the password-recovery and registration pages.
 */
using Android.Content;
using Newtonsoft.Json;
using DrateTec.Interface;
using DrateTec.Models;
using System;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrateTec
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Log_In : ContentPage
    {
        public Log_In()
        {          
            InitializeComponent();          
        }

        /// <summary>
        /// The activity indicator is shown for the whole run and hidden again on every branch,
        /// including failures and the catch.
        /// </summary>
        private async void Log_In_Clicked(object sender, EventArgs args)
        {
            bool Logged_In = false;
            string FirebaseID_Token = null;
            // These 20 null slots are replaced by the split reply on success, and the array is
            // read only when Logged_In is true.
            string[] Students_Info = new string[20];
            Validator obj_Validator = new Validator();
            ActivityIndicator1.IsVisible = true;
            // Null is tested first because calling Trim on a null Text would throw;
            // whitespace-only input is handled by the next branch, which also clears both boxes.
            if (TextBox1.Text == null || TextBox2.Text == null)
            {
                ActivityIndicator1.IsVisible = false;
                await DisplayAlert("Invalid Login Details", "All Field are compulsore", "Ok");              
            }
            else if (TextBox1.Text.Trim().Length == 0  || TextBox2.Text.Trim().Length == 0)
            {
                TextBox1.Text = "";
                TextBox2.Text = "";
                ActivityIndicator1.IsVisible = false;
                await DisplayAlert("Invalid Login Details", "All Field are compulsore", "Ok");                
            }
            else if(obj_Validator.valiate_mobile_number(TextBox1.Text) == false)
            {              
                // TextBox1 must pass valiate_mobile_number; the same text is later sent as the
                // Email_ID parameter and stored as Mobile_No.
                ActivityIndicator1.IsVisible = false;
                await DisplayAlert("Invalid Login Details", "Invalid Mobile Number", "Ok");
            }
            else
            {
                try
                {
                    // Any exception here is swallowed, so a missing or unreadable preference just
                    // leaves the token null and falls through to the service lookup below.
                    ISharedPreferences SharedPreferences_FirebaseID = Android.App.Application.Context.GetSharedPreferences("FirebaseID", FileCreationMode.Private);
                    FirebaseID_Token = SharedPreferences_FirebaseID.GetString("FirebaseID", null);
                    Application.Current.Properties["FirebaseID_Xamarin_Forms"] = FirebaseID_Token;
                    await Application.Current.SavePropertiesAsync();
                }
                catch { }
                if (FirebaseID_Token == null)
                {
                    // If neither source yields a token, the request below goes out with
                    // SaveFirebase_ID=false.
                    try { FirebaseID_Token = DependencyService.Get<IFirebase_Topic_Interface>().Get_Firebase_ID(); } catch { }
                }
                if(FirebaseID_Token != null)
                {
                    try
                    {
                        // The value from the service is passed as the default, so a token already
                        // in preferences takes priority over it; either way the result is mirrored
                        // into the app properties.
                        ISharedPreferences SharedPreferences_FirebaseID = Android.App.Application.Context.GetSharedPreferences("FirebaseID", FileCreationMode.Private);
                        FirebaseID_Token = SharedPreferences_FirebaseID.GetString("FirebaseID", FirebaseID_Token);
                        Application.Current.Properties["FirebaseID_Xamarin_Forms"] = FirebaseID_Token;
                        await Application.Current.SavePropertiesAsync();
                    }
                    catch { }
                }
                using HttpClient client = new HttpClient();
                // A timeout or network error ends in the outer catch, which shows the connection
                // alert.
                client.Timeout = TimeSpan.FromSeconds(15);            
                try
                {
                    string result;
                    if (FirebaseID_Token == null)
                    {
                        result = await client.GetStringAsync("http://schoolapp.example/ParentsAppAPI/api/Log_In/Get_Parents_Log_In_Authentication/?Email_ID=" + TextBox1.Text + "&Password=" + Uri.EscapeDataString(TextBox2.Text) + "&Firebase_ID=demo&SaveFirebase_ID=false");
                    }
                    else
                    {
                        result = await client.GetStringAsync("http://schoolapp.example/ParentsAppAPI/api/Log_In/Get_Parents_Log_In_Authentication/?Email_ID=" + TextBox1.Text + "&Password=" + Uri.EscapeDataString(TextBox2.Text) + "&Firebase_ID="+FirebaseID_Token+"&SaveFirebase_ID=true");
                    }
                    // The API returns a JSON string, so deserializing and calling ToString yields
                    // its plain text.
                    result = JsonConvert.DeserializeObject(result).ToString();
       
                    // Success is detected by substring only; any other reply is shown to the user
                    // word for word as the error.
                    if (result.Contains("Success"))
                    {
                        // Segment 0 holds the status, and segments 1 to 10 hold the fields in
                        // order. For example, "Success?%G1?%Asha?%5?%A?%…" gives Class "5" and
                        // Division "A", which later form the class topic "5-A". A reply with fewer
                        // than 11 segments throws here and falls into the outer catch.
                        Students_Info = result.Split(new string[] { "?%" }, StringSplitOptions.None);
                        Application.Current.Properties["General_Registration_No"] = Students_Info[1];
                        Application.Current.Properties["Students_Name"] = Students_Info[2];
                        Application.Current.Properties["Class"] = Students_Info[3];
                        Application.Current.Properties["Division"] = Students_Info[4];
                        Application.Current.Properties["Roll_No"] = Students_Info[5];
                        // Trailing fields can keep backslashes and quotes from the JSON escaping,
                        // so these are stripped.
                        Application.Current.Properties["Course_Name"] = Students_Info[6].Replace(@"\", "").Replace("\"", "");
                        Application.Current.Properties["Password"] = Students_Info[7].Replace(@"\", "").Replace("\"", "");
                        Application.Current.Properties["Permenant_Student_ID"] = Students_Info[8].Replace(@"\", "").Replace("\"", "");
                        // The chained assignment writes the cleaned value back into Students_Info,
                        // so the route and SMS-group subscriptions below use the stripped text.
                        Application.Current.Properties["Bus_Number"] = Students_Info[9] = Students_Info[9].Replace(@"\", "").Replace("\"", "");
                        Application.Current.Properties["SMS_Groups"] = Students_Info[10] = Students_Info[10].Replace(@"\", "").Replace("\"", "").Replace("/", "");
                        Application.Current.Properties["Mobile_No"] = TextBox1.Text;
                        Application.Current.Properties["Logged_In"] = "true";
                        Application.Current.Properties["Logged_In_Parents"] = "true";
                        Application.Current.Properties["FirebaseID_Xamarin_Forms"] = FirebaseID_Token;
                        await Application.Current.SavePropertiesAsync();                   
                        Logged_In = true;
                    }
                    else
                    {
                        ActivityIndicator1.IsVisible = false;
                        await DisplayAlert("Invalid Log In Details.", result, "Ok");
                    }
                }
                catch { ActivityIndicator1.IsVisible = false; await DisplayAlert("Unable to connect.", "Unable to connect. Please check your internet connection.", "Ok"); }
            }
            ActivityIndicator1.IsVisible = false;
            // The school-wide topic is subscribed whatever the login outcome.
            try { DependencyService.Get<IFirebase_Topic_Interface>().Firebase_Topic_Subscription_School(); }catch {}          
            if (Logged_In == true)
            {
                try
                {
                    DependencyService.Get<IFirebase_Topic_Interface>().Firebase_Topic_Subscription_Class(Students_Info[3] + "-" + Students_Info[4]);
                    // A route topic is only subscribed for values at least four characters long
                    // that are not "NULL" in any case.
                    if (Students_Info[9].Length>=4 && Students_Info[9].ToUpper()!="NULL") { DependencyService.Get<IFirebase_Topic_Interface>().Firebase_Topic_Subscription_Transport_Route(Students_Info[9]); }
                    // Groups are '$'-separated. A value with no '$', even a single group,
                    // subscribes to nothing.
                    if (Students_Info[10].Contains("$") == true) { DependencyService.Get<IFirebase_Topic_Interface>().Firebase_Topic_Subscription_SMS_Groups(Students_Info[10].Split(new string[] { "$" }, StringSplitOptions.None), Students_Info[10]); }
                }catch { }
                // Replacing MainPage, rather than pushing it, removes the login page from
                // navigation.
                Application.Current.MainPage = new MainPage();
            }
        }

        public void Forgot_Password_Clicked(object sender,EventArgs args)
        {
            // PushAsync is not awaited, so the handler returns before the navigation finishes.
            Navigation.PushAsync(new Forgot_Password());
        }

        public void New_User_Registration_Clicked(object sender,EventArgs args)
        {
            Navigation.PushAsync(new New_Registration());
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);             
        }
    }
}
