/*
 * Signs a teacher in from a Xamarin.Forms page: the login button checks the two text boxes, gets a
 * Firebase ID from Android shared preferences or a platform service, and sends the mobile number,
 * password and that ID to a web API with a GET request. A response containing "Success" is split
 * into fields, which are stored in Application.Current.Properties and saved along with the
 * logged-in flags. After any attempt the device subscribes to the school topic. A successful login
 * also subscribes to the staff and SMS group topics and replaces the main page.
 */
using System;
using System.Net.Http;
using Android.Content;
using Newtonsoft.Json;
using DrateTec.App_Classes;
using DrateTec.Interface;
using DrateTec.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static Android.App.Application;

namespace DrateTec
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Teachers_Log_In : ContentPage
    {
        public Teachers_Log_In()
        {
            InitializeComponent();
        }

        async void Log_In_Clicked(object sender, EventArgs args)
        {
            Boolean Logged_In = false;
            string FirebaseID_Token = null;
            // Replaced by the split result on success, and index 8 is read only when Logged_In is
            // true.
            string[] Teachers_Info = new string[20];
            Validator Obj_Validator = new Validator();

            ActivityIndicator1.IsVisible = true;

            // Null is checked first because calling Trim on a null Text would throw.
            if (TextBox1.Text == null || TextBox2.Text == null)
            {
                ActivityIndicator1.IsVisible = false;
                await DisplayAlert("Invalid Login Details","All Field are compulsore","Ok");
            }
            else if (TextBox1.Text.Trim().Length == 0 || TextBox2.Text.Trim().Length == 0)
            {
                // Whitespace-only input is cleared, so the user sees empty boxes rather than
                // blanks.
                TextBox1.Text = "";
                TextBox2.Text = "";
                ActivityIndicator1.IsVisible = false;
                await DisplayAlert("Invalid Login Details", "All Field are compulsore", "Ok");
            }
            else if (!Obj_Validator.valiate_mobile_number(TextBox1.Text))
            {
                ActivityIndicator1.IsVisible = false;
                await DisplayAlert("Invalid Login Details", "Invalid Mobile Number", "Ok");
            }
            else
            {
                try
                {
                    // Any failure here is swallowed and leaves the token null, which sends control
                    // to the service lookup below.
                    ISharedPreferences _SharedPreferences_FirebaseID = Android.App.Application.Context.GetSharedPreferences("FirebaseID", FileCreationMode.Private);
                    FirebaseID_Token = _SharedPreferences_FirebaseID.GetString("FirebaseID", null);
                    Application.Current.Properties["FirebaseID_Xamarin_Forms"] = FirebaseID_Token;
                    await Application.Current.SavePropertiesAsync();
                }
                catch { }



                if (FirebaseID_Token == null)
                {
                    try
                    {
                        FirebaseID_Token = DependencyService.Get<IFirebase_Topic_Interface>().Get_Firebase_ID();
                    }
                    catch { }
                }

                // Reads the preference again with the fetched token as the default, so a stored ID
                // takes priority over the service's value, and the result is persisted.
                if (FirebaseID_Token != null)
                {
                    try
                    {
                        ISharedPreferences _SharedPreferences_FirebaseID = Android.App.Application.Context.GetSharedPreferences("FirebaseID", FileCreationMode.Private);
                        FirebaseID_Token = _SharedPreferences_FirebaseID.GetString("FirebaseID", FirebaseID_Token);
                        Application.Current.Properties["FirebaseID_Xamarin_Forms"] = FirebaseID_Token;
                        await Application.Current.SavePropertiesAsync();
                    }
                    catch { }
                }

                using HttpClient http_Client = new HttpClient
                {
                    Timeout = TimeSpan.FromSeconds(15)
                };
                try
                {
                    string result = "";
                    // Without an ID the request sends "demo" with SaveFirebase_ID=false. Only the
                    // password is escaped with Uri.EscapeDataString; the mobile number has already
                    // passed validation.
                    if(FirebaseID_Token == null)
                    {
                        result = await http_Client.GetStringAsync("http://portal.example/MobileService/api/Log_In/Get_Teachers_Log_In_Authentication/?Mobile_No=" + TextBox1.Text + "&Password=" + Uri.EscapeDataString(TextBox2.Text) + "&Firebase_ID=demo&SaveFirebase_ID=false");
                    }
                    else
                    {
                        result = await http_Client.GetStringAsync("http://portal.example/MobileService/api/Log_In/Get_Teachers_Log_In_Authentication/?Mobile_No=" + TextBox1.Text + "&Password=" + Uri.EscapeDataString(TextBox2.Text) + "&Firebase_ID=" + FirebaseID_Token+"&SaveFirebase_ID=true");
                    }
                    
                    // The body arrives as JSON-encoded text, and deserializing it then calling
                    // ToString yields the plain message that is matched and split.
                    result = JsonConvert.DeserializeObject(result).ToString();

                    if (result.Contains("Success"))
                    {
                        // Fields are separated by "?%", so "Success?%m?%p?%r..." gives index 0
                        // "Success", index 1 the mobile number, and so on. A reply with fewer than
                        // nine fields throws here, and the catch below reports that as a
                        // connection failure.
                        Teachers_Info = result.Split(new[] { "?%" }, StringSplitOptions.None);

                        Application.Current.Properties["Teachers_Mobile_No"] = Teachers_Info[1];
                        Application.Current.Properties["Teachers_Password"] = Teachers_Info[2];
                        Application.Current.Properties["Teachers_Role"] = Teachers_Info[3];
                        Application.Current.Properties["Teachers_Access_To"] = Teachers_Info[4];
                        Application.Current.Properties["Teachers_Class_Division_Subjects"] = Teachers_Info[5];
                        // Backslashes and double quotes left over from the JSON encoding are
                        // stripped from the last three fields.
                        Application.Current.Properties["Teachers_Notify"] = Teachers_Info[6].Replace("\\", "").Replace("\"", "");
                        Application.Current.Properties["Teachers_OTP"] = Teachers_Info[7].Replace("\\", "").Replace("\"", "");
                        // The cleaned value is written back into the array, so the SMS group
                        // subscription later uses the same text without slashes.
                        Application.Current.Properties["Teachers_SMS_Groups"] = Teachers_Info[8] = Teachers_Info[8].Replace("\\", "").Replace("\"", "").Replace("/", "");

                        Application.Current.Properties["Logged_In"] = "true";
                        Application.Current.Properties["Logged_In_Teachers"] = "true";
                        Application.Current.Properties["FirebaseID_Xamarin_Forms"] = FirebaseID_Token;
                        await Application.Current.SavePropertiesAsync();
                        Logged_In = true;
                    }
                    else
                    {
                        ActivityIndicator1.IsVisible = false;
                        await DisplayAlert("Invalid Log In Details.",result,"Ok");
                    }
                }
                catch
                {
                    ActivityIndicator1.IsVisible = false;
                    // Any exception in the request or parsing lands here, including HttpClient's
                    // 15-second timeout.
                    await DisplayAlert("Unable to connect.", "Unable to connect. Please check your internet connection.", "Ok");
                }
            }

            // The school subscription runs on every path, including the validation failures above.
            ActivityIndicator1.IsVisible = false;
            try
            {
                DependencyService.Get<IFirebase_Topic_Interface>().Firebase_Topic_Subscription_School();
            }
            catch { }

            if (Logged_In)
            {
                try
                {
                    DependencyService.Get<IFirebase_Topic_Interface>().Firebase_Topic_Subscription_Staff();
                }
                catch { }

                // A value like "A$B" is split into ["A","B"] and passed together with the full
                // string. This call is not wrapped in a try, unlike the other subscription calls.
                if (Teachers_Info[8].Contains("$"))
                {
                    DependencyService.Get<IFirebase_Topic_Interface>().Firebase_Topic_Subscription_SMS_Groups(Teachers_Info[8].Split(new[] { "$" }, StringSplitOptions.None), Teachers_Info[8]);
                }
                
                // Setting MainPage replaces the whole page, so the login page cannot be reached
                // with back navigation.
                Application.Current.MainPage = new MainPage();
            }
        }


        public void Forgot_Password_Clicked(object sender, EventArgs args)
        {
            // The push task is not awaited, so the handler returns before the navigation finishes.
            Navigation.PushAsync(new Teachers_Forgot_Password());
        }
    }
}
