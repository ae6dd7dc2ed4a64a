/*
 * Drives the app's side menu and the page shown beside it, deciding what a visitor, a signed-in
 * parent or a signed-in teacher may open. Each time the page appears, Initializing hides every
 * menu button and asks the web API whether an app update is required. It then settles the device's
 * Firebase token and topic subscriptions and, for a saved login, signs in again against the API
 * before revealing that role's buttons. Login state lives in Application.Current.Properties under
 * Logged_In, Logged_In_Parents and Logged_In_Teachers, which the log-out handlers remove before
 * rebuilding the page. Every other handler puts a new page in the Detail pane and closes the menu.
 */
using System;
using System.Collections.Generic;
using DrateTec.School_Software;
using DrateTec.School_Software.Students;
using DrateTec.School_Software.Teachers;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;

namespace DrateTec
{ 
	public partial class MainPage : MasterDetailPage
	{
		/// <summary>
		/// Only builds the XAML-defined menu. All network and login work is left to OnAppearing,
		/// which runs again whenever this page comes back into view.
		/// </summary>
		public MainPage ()
		{
			InitializeComponent ();
		}
       
        /// <summary>
        /// Initializing is async void, so this override returns before the update check and the
        /// login finish. Until they do, the menu shows with every button hidden.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            Initializing();
        }
        /// <summary>
        /// The steps run in a fixed order: hide all buttons, check for an update, settle the
        /// Firebase token and topics, then choose the visitor, parent or teacher buttons and the
        /// Detail page. The method returns no task, so callers cannot learn when it has finished.
        /// </summary>
        public async void Initializing()
        {
            // Closes the side menu so that the Detail page is what shows first.
            this.IsPresented = false;

            // Every button starts hidden so that only the set chosen below becomes visible.
            // Because the same page instance runs this again on each appearance, buttons from an
            // earlier run would otherwise stay on screen.
            School_Notice_Button.IsVisible = false;
            Log_In_Button.IsVisible = false;
            Teachers_Log_In_Button.IsVisible = false;
            Homework_Lesson_Planning_Button.IsVisible = false;
            Exam_Time_Table_Button.IsVisible = false;
            Principals_Desk_Button.IsVisible = false;
            Event_Button.IsVisible = false;
            Contact_Button.IsVisible = false;
            School_Notice_Students_Button.IsVisible = false;
            Personal_Messages_Students_Button.IsVisible = false;
            Update_Students_Information_Students_Button.IsVisible = false;
            Homework_Lesson_Planning_Students_Button.IsVisible = false;
            Attendance_Students_Button.IsVisible = false;
            Fees_Students_Button.IsVisible = false;
            Result_Students_Button.IsVisible = false;
            Upload_Photo_Documents_Students_Button.IsVisible = false;
            Aadhar_Card_Scanner_Students_Button.IsVisible = false;
            Exam_Time_Table_Button_Students_Button.IsVisible = false;
            Principals_Desk_Students_Button.IsVisible = false;
            Weekly_Time_Table_Students_Button.IsVisible = false;
            Event_Students_Button.IsVisible = false;
            Contact_Students_Button.IsVisible = false;
            Change_Password_Students_Button.IsVisible = false;
            Log_Out_Students_Button.IsVisible = false;
            Upload_School_Notices_Teachers_Button.IsVisible = false;
            Upload_Homework_Teachers_Button.IsVisible = false;
            Send_Notifications_Teachers_Button.IsVisible = false;
            Send_SMS_Teachers_Button.IsVisible = false;
            Attendance_Teachers_Button.IsVisible = false;
            Result_Teachers_Button.IsVisible = false;
            Fees_Teachers_Button.IsVisible = false;
            Weekly_Time_Table_Teachers_Button.IsVisible = false;
            Update_Students_Information_Teachers_Button.IsVisible = false;
            School_Notice_Button_Teachers_Button.IsVisible = false;
            Personal_Messages_Teachers_Button.IsVisible = false;
            Homework_Lesson_Planning_Teachers_Button.IsVisible = false;
            Exam_Time_Table_Teachers_Button.IsVisible = false;
            Principals_Desk_Teachers_Button.IsVisible = false;
            Event_Button_Teachers_Button.IsVisible = false;
            Contact_Button_Teachers_Button.IsVisible = false;
            Change_Password_Teachers_Button.IsVisible = false;
            Log_Out_Teachers_Button.IsVisible = false;


            // This value is decided by the update check. Any failure of that request, including
            // the 15-second timeout, sets it to false and leads to the No_Internet page.
            bool isconnection = true;

            /// App Update Checked - Start

            /// Web API - Get Check App Update
            bool App_Update = false;
            // Each request gets its own HttpClient with a 15-second limit. A slower reply surfaces
            // as an exception and counts as no connection.
            HttpClient Client_Check_App_Update = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
            try
            {
                // The update check passes a fixed value in the path. Only the presence of the text
                // New_Update in the reply matters; any other successful reply means no update is
                // needed.
                string response_Check_App_Update = await Client_Check_App_Update.GetStringAsync("http://school-api.example/SchoolAppAPI/api/App_Update/" + "13");
                // Reaching this point means the server answered, whatever the reply says.
                isconnection = true;
                if (response_Check_App_Update.Contains("New_Update"))
                {
                    App_Update = true;
                }
            }
            catch
            {
                // No Connection.
                isconnection = false;
            }

            // Default Visible - No Log In Page
            if (isconnection == true && App_Update == false)
            {

                /// Firebase Token Enter
                String FirebaseID_Token = null;
                // This is sent to the login API as SaveFirebase_ID. It becomes true only when a
                // token had to be fetched from the device, either because none was stored or
                // because the API did not accept the stored one. It goes back to false further
                // down when no token could be had at all.
                string Save_FirebaseID_Token = "false";

                // Get Firebase Token From Shared Preferences.
                try
                {
                    // Reads the token saved in Android shared preferences under FirebaseID and
                    // mirrors it, even when null, into the Forms properties. Any platform failure
                    // leaves the token null, which sends the flow to the device fetch below.
                    Android.Content.ISharedPreferences TFirebaseID = global::Android.App.Application.Context.GetSharedPreferences("FirebaseID", Android.Content.FileCreationMode.Private);
                    FirebaseID_Token = TFirebaseID.GetString("FirebaseID", null);
                    Application.Current.Properties["FirebaseID_Xamarin_Forms"] = FirebaseID_Token;
                    await Application.Current.SavePropertiesAsync();
                }
                catch
                {

                }

                // Firebase Solutions Start

                /// if Stored Firebase Token is Empty
                if (FirebaseID_Token == null)
                {
                    /// Firebase - Get Device Firebase Token
                    Save_FirebaseID_Token = "true";
                    // The platform implementation comes from DependencyService. If it is missing
                    // or throws, the empty catch leaves the token null.
                    try
                    {
                        FirebaseID_Token = DependencyService.Get<DrateTec.Interface.IFirebase_Topic_Interface>().Get_Firebase_ID();
                    }
                    catch
                    {

                    }
                }
                else if (FirebaseID_Token != null)
                {
                    /// Web API - Get Check Firebase Token Validity
                    HttpClient Client_FTV = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
                    // Checks the stored token with the API. A reply whose text lacks OK causes a
                    // fresh device token to be requested. A network failure here keeps the stored
                    // token unchanged and continues.
                    try
                    {
                        string fstring = await Client_FTV.GetStringAsync("http://school-api.example/SchoolAppAPI/api/Log_In/Get_Check_Firebase_Token_Validity_Dry_Run_for_App/" + "?Firebase_ID=" + FirebaseID_Token);
                        // The reply is parsed only so that its text form can be searched. A reply
                        // that is not valid JSON throws and is swallowed just like a network
                        // failure.
                        dynamic results_FTV = JsonConvert.DeserializeObject(fstring);
                        if (!results_FTV.ToString().Contains("OK"))
                        {
                            /// Firebase - Get Device Firebase Token
                            Save_FirebaseID_Token = "true";
                            try
                            {
                                FirebaseID_Token = DependencyService.Get<DrateTec.Interface.IFirebase_Topic_Interface>().Get_Firebase_ID();
                            }
                            catch
                            {

                            }
                        }
                    }
                    catch
                    {

                    }
                }

                // If a Firebase Token is present, reload the stored one
                if (FirebaseID_Token != null)
                {
                    // Reads the preference again with the current token as the fallback. A value
                    // saved in preferences therefore takes precedence over the token in hand, and
                    // the token in hand is used only when the preference holds nothing.
                    try
                    {
                        Android.Content.ISharedPreferences TFirebaseID = global::Android.App.Application.Context.GetSharedPreferences("FirebaseID", Android.Content.FileCreationMode.Private);
                        FirebaseID_Token = TFirebaseID.GetString("FirebaseID", FirebaseID_Token);
                        // The Forms property is rewritten so that the pages opened later see the
                        // same token that is sent with the login.
                        Application.Current.Properties["FirebaseID_Xamarin_Forms"] = FirebaseID_Token;
                        await Application.Current.SavePropertiesAsync();
                    }
                    catch
                    {

                    }
                }
                else
                {
                    // With no token at all, SaveFirebase_ID is sent as false, and the login
                    // requests below send the literal demo as Firebase_ID.
                    Save_FirebaseID_Token = "false";
                }

                // Firebase Solutions End

                /// Check Firebase School Topic_Subscription - Check and Subscribe
                string Topic_Subscription_File_School = global::Android.App.Application.Context.GetSharedPreferences("Topic_Subscription_School", Android.Content.FileCreationMode.Private).GetString("Topic_Subscription_School", null);
                // A missing School preference is treated as not yet subscribed. Once the
                // preference holds any value, this method never requests the school topic again.
                if (Topic_Subscription_File_School == null)
                {
                    try
                    {
                        // Failures are ignored, so a failed subscription is attempted again on the
                        // next appearance for as long as the preference stays empty.
                        DependencyService.Get<DrateTec.Interface.IFirebase_Topic_Interface>().Firebase_Topic_Subscription_School();
                    }
                    catch
                    {

                    }
                }

                // No Logged_In key means a visitor. Only the public buttons appear, and the
                // Default page is shown.
                if (!(Application.Current.Properties.ContainsKey("Logged_In")))
                {
                    School_Notice_Button.IsVisible = true;
                    Log_In_Button.IsVisible = true;
                    Teachers_Log_In_Button.IsVisible = true;
                    Homework_Lesson_Planning_Button.IsVisible = true;
                    Exam_Time_Table_Button.IsVisible = true;
                    Principals_Desk_Button.IsVisible = true;
                    Event_Button.IsVisible = true;
                    Contact_Button.IsVisible = true;
                    // The same bar colour and white text are applied to every Detail page this
                    // class creates, so all headers look alike.
                    Detail = new NavigationPage(new Default()) { BarBackgroundColor = Color.FromHex("#004ead"), BarTextColor = Color.White };
                }
                else if (Application.Current.Properties.ContainsKey("Logged_In_Parents"))
                {
                    /// Parents Visible - Log In
                    string[] logged_in_split = new string[20];

                    // Signs the parent in again with the mobile number and password kept from the
                    // earlier login, on every appearance. The stored password is escaped for the
                    // query string; the number is sent as it is.
                    HttpClient ClientParents = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
                    try
                    {
                        var stringParents = "";
                        // The two requests differ only in Firebase_ID: the literal demo when no
                        // token exists, otherwise the token itself.
                        if (FirebaseID_Token == null)
                        {
                            stringParents = await ClientParents.GetStringAsync("http://school-api.example/SchoolAppAPI/api/Log_In/Get_Parents_Log_In_Authentication/" + "?Email_ID=" + Application.Current.Properties["Mobile_No"].ToString() + "&Password=" + Uri.EscapeDataString(Application.Current.Properties["Password"].ToString()) + "&Firebase_ID=" + "demo" + "&SaveFirebase_ID=" + Save_FirebaseID_Token);
                        }
                        else
                        {
                            stringParents = await ClientParents.GetStringAsync("http://school-api.example/SchoolAppAPI/api/Log_In/Get_Parents_Log_In_Authentication/" + "?Email_ID=" + Application.Current.Properties["Mobile_No"].ToString() + "&Password=" + Uri.EscapeDataString(Application.Current.Properties["Password"].ToString()) + "&Firebase_ID=" + FirebaseID_Token + "&SaveFirebase_ID=" + Save_FirebaseID_Token);
                        }
                        dynamic resultsParents = JsonConvert.DeserializeObject(stringParents);
                        // The login counts as successful when the reply text contains Success
                        // anywhere. Any other reply signs the parent out.
                        if (resultsParents.ToString().Contains("Success"))
                        {
                            // The reply text is split on the two-character separator ?%. Index 0
                            // holds the part before the first separator, and indices 1 to 10 hold
                            // the profile fields in a fixed order. For example, a text
                            // Success?%101?%N?%5?%B?%... gives General_Registration_No 101, Class
                            // 5 and Division B. A reply with fewer than 11 pieces throws on
                            // indexing, and the catch then shows No_Internet.
                            logged_in_split = resultsParents.ToString().Split(new String[] { "?%" }, StringSplitOptions.None);
                            Application.Current.Properties["General_Registration_No"] = logged_in_split[1];
                            Application.Current.Properties["Students_Name"] = logged_in_split[2];
                            Application.Current.Properties["Class"] = logged_in_split[3];
                            Application.Current.Properties["Division"] = logged_in_split[4];
                            Application.Current.Properties["Roll_No"] = logged_in_split[5];
                            // Fields 6 to 10 are stored without backslashes and double quotes, and
                            // the last one also without slashes. Fields 1 to 5 are stored exactly
                            // as split.
                            Application.Current.Properties["Course_Name"] = logged_in_split[6].Replace("\\", "").Replace("\"", "");
                            // The password returned by the server replaces the stored one and is
                            // what the next login uses.
                            Application.Current.Properties["Password"] = logged_in_split[7].Replace("\\", "").Replace("\"", "");
                            Application.Current.Properties["Permenant_Student_ID"] = logged_in_split[8].Replace("\\", "").Replace("\"", "");
                            Application.Current.Properties["Bus_Number"] = logged_in_split[9].Replace("\\", "").Replace("\"", "");
                            Application.Current.Properties["SMS_Groups"] = logged_in_split[10].Replace("\\", "").Replace("\"", "").Replace("/", "");
                            // Both flags are rewritten and everything is saved before any topic
                            // subscription, so the saved login survives even if a subscription
                            // call throws.
                            Application.Current.Properties["Logged_In"] = "true";
                            Application.Current.Properties["Logged_In_Parents"] = "true";
                            Application.Current.Properties["FirebaseID_Xamarin_Forms"] = FirebaseID_Token;
                            await Application.Current.SavePropertiesAsync();

                            /// Check Firebase Class Topic_Subscription - Check and Subscribe
                            if (Application.Current.Properties.ContainsKey("Class"))
                            {
                                // The class topic name is Class-Division, so Class 5 and Division
                                // B give 5-B. The device subscribes again only when the stored
                                // preference is empty or differs, so a change of class or division
                                // leads to a new subscription.
                                string Topic_Subscription_File_Class = global::Android.App.Application.Context.GetSharedPreferences("Topic_Subscription_Class", Android.Content.FileCreationMode.Private).GetString("Topic_Subscription_Class", null);
                                if (Topic_Subscription_File_Class == null || Topic_Subscription_File_Class != Application.Current.Properties["Class"].ToString() + "-" + Application.Current.Properties["Division"].ToString())
                                {
                                    try
                                    {
                                        // The subscription receives the same Class-Division text
                                        // that the comparison above uses.
                                        DependencyService.Get<DrateTec.Interface.IFirebase_Topic_Interface>().Firebase_Topic_Subscription_Class(Application.Current.Properties["Class"].ToString() + "-" + Application.Current.Properties["Division"].ToString());
                                    }
                                    catch
                                    {

                                    }
                                }
                            }

                            /// Check Firebase Transport Route Topic_Subscription - Check and Subscribe
                            if (Application.Current.Properties.ContainsKey("Bus_Number"))
                            {
                                // The bus route follows the same pattern: the Bus_Number value is
                                // the topic and is compared with the saved Route preference.
                                string Topic_Subscription_File_Route = global::Android.App.Application.Context.GetSharedPreferences("Topic_Subscription_Route", Android.Content.FileCreationMode.Private).GetString("Topic_Subscription_Route", null);
                                if (Topic_Subscription_File_Route == null || Topic_Subscription_File_Route != Application.Current.Properties["Bus_Number"].ToString())
                                {
                                    try
                                    {
                                        DependencyService.Get<DrateTec.Interface.IFirebase_Topic_Interface>().Firebase_Topic_Subscription_Transport_Route(Application.Current.Properties["Bus_Number"].ToString());
                                    }
                                    catch
                                    {

                                    }
                                }
                            }

                            /// Check Firebase SMS_Groups Topic_Subscription - Check and Subscribe
                            if (Application.Current.Properties.ContainsKey("SMS_Groups"))
                            {
                                string Topic_Subscription_File_SMS_Group = global::Android.App.Application.Context.GetSharedPreferences("Topic_Subscription_SMS_Group", Android.Content.FileCreationMode.Private).GetString("Topic_Subscription_SMS_Group", null);
                                // The comparison uses the whole SMS_Groups string, not the
                                // individual groups.
                                if (Topic_Subscription_File_SMS_Group == null || Topic_Subscription_File_SMS_Group != Application.Current.Properties["SMS_Groups"].ToString())
                                {
                                    try
                                    {
                                        // SMS_Groups is a list separated by $. The implementation
                                        // receives both the pieces and the whole string: A$B gives
                                        // the array A, B together with A$B, and the whole string
                                        // is what the check above compares with the saved
                                        // preference.
                                        DependencyService.Get<DrateTec.Interface.IFirebase_Topic_Interface>().Firebase_Topic_Subscription_SMS_Groups(Application.Current.Properties["SMS_Groups"].ToString().Split(new String[] { "$" }, StringSplitOptions.None), Application.Current.Properties["SMS_Groups"].ToString());
                                    }
                                    catch
                                    {

                                    }
                                }
                            }

                            // Parent buttons appear only after a confirmed login. The public
                            // buttons hidden at the start stay hidden.
                            School_Notice_Students_Button.IsVisible = true;
                            Personal_Messages_Students_Button.IsVisible = true;
                            Update_Students_Information_Students_Button.IsVisible = true;
                            Homework_Lesson_Planning_Students_Button.IsVisible = true;
                            Attendance_Students_Button.IsVisible = true;
                            Fees_Students_Button.IsVisible = true;
                            Result_Students_Button.IsVisible = true;
                            Upload_Photo_Documents_Students_Button.IsVisible = true;
                            Aadhar_Card_Scanner_Students_Button.IsVisible = true;
                            Exam_Time_Table_Button_Students_Button.IsVisible = true;
                            Principals_Desk_Students_Button.IsVisible = true;
                            Weekly_Time_Table_Students_Button.IsVisible = true;
                            Event_Students_Button.IsVisible = true;
                            Contact_Students_Button.IsVisible = true;
                            Change_Password_Students_Button.IsVisible = true;
                            Log_Out_Students_Button.IsVisible = true;
                            Detail = new NavigationPage(new Default()) { BarBackgroundColor = Color.FromHex("#004ead"), BarTextColor = Color.White };
                            // Ends the parent path with its buttons shown and Default in the
                            // Detail pane.
                            return;
                        }
                        else
                        {
                            // A rejected login clears the login flags but keeps the stored number
                            // and password. The save must come before the rebuild, because the new
                            // MainPage runs this method again and must find no Logged_In key in
                            // order to show the visitor menu.
                            Application.Current.Properties.Remove("Logged_In");
                            Application.Current.Properties.Remove("Logged_In_Parents");
                            await Application.Current.SavePropertiesAsync();
                            // Replacing MainPage drops this instance. The new page's OnAppearing
                            // repeats the whole flow, including the update check.
                            Application.Current.MainPage = new MainPage();
                        }
                    }
                    catch
                    {
                        // Any failure in the request, the parsing or the field extraction ends up
                        // here. The stored login is kept, so the next appearance tries again.
                        Detail = new NavigationPage(new No_Internet()) { BarBackgroundColor = Color.FromHex("#004ead"), BarTextColor = Color.White };
                    }
                }

                else if (Application.Current.Properties.ContainsKey("Logged_In_Teachers"))
                {
                    // Works like the parent branch but uses the teacher number and password keys,
                    // and reads eight fields from the reply instead of ten.
                    string[] logged_in_teachers_split = new string[20];

                    HttpClient ClientTeachersLogIn = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
                    try
                    {
                        var stringTeachersLogIn = "";

                        if (FirebaseID_Token == null)
                        {
                            // Without a token the literal demo is sent as Firebase_ID, just as in
                            // the parent request.
                            stringTeachersLogIn = await ClientTeachersLogIn.GetStringAsync("http://school-api.example/SchoolAppAPI/api/Log_In/Get_Teachers_Log_In_Authentication/" + "?Mobile_No=" + Application.Current.Properties["Teachers_Mobile_No"].ToString() + "&Password=" + Uri.EscapeDataString(Application.Current.Properties["Teachers_Password"].ToString()) + "&Firebase_ID=" + "demo" + "&SaveFirebase_ID=" + Save_FirebaseID_Token);
                        }
                        else
                        {
                            stringTeachersLogIn = await ClientTeachersLogIn.GetStringAsync("http://school-api.example/SchoolAppAPI/api/Log_In/Get_Teachers_Log_In_Authentication/" + "?Mobile_No=" + Application.Current.Properties["Teachers_Mobile_No"].ToString() + "&Password=" + Uri.EscapeDataString(Application.Current.Properties["Teachers_Password"].ToString()) + "&Firebase_ID=" + FirebaseID_Token + "&SaveFirebase_ID=" + Save_FirebaseID_Token);
                        }

                        dynamic resultsTeachersLogIn = JsonConvert.DeserializeObject(stringTeachersLogIn);
                        if (resultsTeachersLogIn.ToString().Contains("Success"))
                        {
                            // Pieces 0 to 8 map to the status text, number, password, role,
                            // access, class-division-subjects, notify, OTP and SMS groups. A reply
                            // with fewer than 9 pieces throws and ends in No_Internet.
                            logged_in_teachers_split = resultsTeachersLogIn.ToString().Split(new String[] { "?%" }, StringSplitOptions.None);
                            // Number and password are overwritten from the reply, so the next
                            // login uses the values the server returned.
                            Application.Current.Properties["Teachers_Mobile_No"] = logged_in_teachers_split[1];
                            Application.Current.Properties["Teachers_Password"] = logged_in_teachers_split[2];
                            Application.Current.Properties["Teachers_Role"] = logged_in_teachers_split[3];
                            Application.Current.Properties["Teachers_Access_To"] = logged_in_teachers_split[4];
                            Application.Current.Properties["Teachers_Class_Division_Subjects"] = logged_in_teachers_split[5];
                            // Only fields 6 to 8 have backslashes and double quotes removed, and
                            // the SMS groups also lose their slashes. Fields 1 to 5 are stored
                            // exactly as split.
                            Application.Current.Properties["Teachers_Notify"] = logged_in_teachers_split[6].Replace("\\", "").Replace("\"", "");
                            Application.Current.Properties["Teachers_OTP"] = logged_in_teachers_split[7].Replace("\\", "").Replace("\"", "");
                            Application.Current.Properties["Teachers_SMS_Groups"] = logged_in_teachers_split[8].Replace("\\", "").Replace("\"", "").Replace("/", "");
                            Application.Current.Properties["Logged_In"] = "true";
                            Application.Current.Properties["Logged_In_Teachers"] = "true";
                            Application.Current.Properties["FirebaseID_Xamarin_Forms"] = FirebaseID_Token;
                            // Saved before the topic work, as in the parent branch, so that a
                            // failed subscription cannot lose the login.
                            await Application.Current.SavePropertiesAsync();

                            /// Check Firebase Staff Topic_Subscription File - Check and Subscribe
                            string Topic_Subscription_File_Staff = global::Android.App.Application.Context.GetSharedPreferences("Topic_Subscription_Staff", Android.Content.FileCreationMode.Private).GetString("Topic_Subscription_Staff", null);
                            // The staff topic is requested only while its preference is empty, the
                            // same one-time rule that applies to the school topic.
                            if (Topic_Subscription_File_Staff == null)
                            {
                                try
                                {
                                    DependencyService.Get<DrateTec.Interface.IFirebase_Topic_Interface>().Firebase_Topic_Subscription_Staff();
                                }
                                catch
                                {

                                }
                            }


                            /// Check Firebase SMS_Groups Topic_Subscription - Check and Subscribe
                            if (Application.Current.Properties.ContainsKey("Teachers_SMS_Groups"))
                            {
                                // Uses the same SMS_Group preference key as the parent branch, so
                                // the teacher groups are compared with whatever that key holds.
                                string Topic_Subscription_File_SMS_Group = global::Android.App.Application.Context.GetSharedPreferences("Topic_Subscription_SMS_Group", Android.Content.FileCreationMode.Private).GetString("Topic_Subscription_SMS_Group", null);
                                if (Topic_Subscription_File_SMS_Group == null || Topic_Subscription_File_SMS_Group != Application.Current.Properties["Teachers_SMS_Groups"].ToString())
                                {
                                    try
                                    {
                                        // Passes the $-separated groups as pieces together with
                                        // the whole string, matching the parent call.
                                        DependencyService.Get<DrateTec.Interface.IFirebase_Topic_Interface>().Firebase_Topic_Subscription_SMS_Groups(Application.Current.Properties["Teachers_SMS_Groups"].ToString().Split(new String[] { "$" }, StringSplitOptions.None), Application.Current.Properties["Teachers_SMS_Groups"].ToString());
                                    }
                                    catch
                                    {

                                    }
                                }
                            }

                            // Teacher buttons appear only after a confirmed login.
                            Upload_School_Notices_Teachers_Button.IsVisible = true;
                            Upload_Homework_Teachers_Button.IsVisible = true;
                            Send_Notifications_Teachers_Button.IsVisible = true;
                            Send_SMS_Teachers_Button.IsVisible = true;
                            Attendance_Teachers_Button.IsVisible = true;
                            Result_Teachers_Button.IsVisible = true;
                            Fees_Teachers_Button.IsVisible = true;
                            Weekly_Time_Table_Teachers_Button.IsVisible = true;
                            Update_Students_Information_Teachers_Button.IsVisible = true;
                            School_Notice_Button_Teachers_Button.IsVisible = true;
                            Personal_Messages_Teachers_Button.IsVisible = true;
                            Homework_Lesson_Planning_Teachers_Button.IsVisible = true;
                            Exam_Time_Table_Teachers_Button.IsVisible = true;
                            Principals_Desk_Teachers_Button.IsVisible = true;
                            Event_Button_Teachers_Button.IsVisible = true;
                            Contact_Button_Teachers_Button.IsVisible = true;
                            Change_Password_Teachers_Button.IsVisible = true;
                            Log_Out_Teachers_Button.IsVisible = true;
                            Detail = new NavigationPage(new Default()) { BarBackgroundColor = Color.FromHex("#004ead"), BarTextColor = Color.White };
                            return;
                        }
                        else
                        {
                            // Clears only the general and teacher flags before rebuilding, so the
                            // new page takes the visitor path.
                            Application.Current.Properties.Remove("Logged_In");
                            Application.Current.Properties.Remove("Logged_In_Teachers");
                            await Application.Current.SavePropertiesAsync();
                            Application.Current.MainPage = new MainPage();
                        }
                    }
                    catch
                    {
                        // A network or parsing failure shows No_Internet and leaves the teacher
                        // login stored for the next try.
                        Detail = new NavigationPage(new No_Internet()) { BarBackgroundColor = Color.FromHex("#004ead"), BarTextColor = Color.White };
                    }
                }
            }
            else if (isconnection == false) // if internet connection is not there.
            {
                // Internet is not working. No Internet Found Page
                Detail = new NavigationPage(new No_Internet()) { BarBackgroundColor = Color.FromHex("#004ead"), BarTextColor = Color.White };
            }
           
            else if (isconnection == true){
				// Reached only with a working connection and a pending update. The Firebase and
				// login steps are skipped, and App_Update is the only page shown, with every menu
				// button still hidden.
				if(App_Update == true)
				{
					Detail = new NavigationPage(new DrateTec.App_Update()) { BarBackgroundColor = Color.FromHex("#004ead"), BarTextColor = Color.White };
				}
            }          
        }

        /// <summary>
        /// Each menu handler puts a newly built page in Detail, so no page state carries over
        /// between visits, and sets IsPresented to false to close the menu. The notice entry opens
        /// the same Default page that Initializing shows at start.
        /// </summary>
        private void School_Notice(object sender, EventArgs e)
        {
            Detail = new NavigationPage(new DrateTec.Default()) { BarBackgroundColor = Color.FromHex("#004ead"), BarTextColor = Color.White};
            IsPresented = false;
        }

        /// <summary>
        /// Its button is shown only on the visitor path, when no Logged_In key exists. The same
        /// holds for the teacher login handler below.
        /// </summary>
        private void Log_In(object sender, EventArgs e)
        {
            Detail = new NavigationPage(new DrateTec.Log_In()) { BarBackgroundColor = Color.FromHex("#004ead"), BarTextColor = Color.White };
            IsPresented = false;
        }
        private void Teachers_Log_In(object sender, EventArgs e)
        {
            Detail = new NavigationPage(new DrateTec.Teachers_Log_In()) { BarBackgroundColor = Color.FromHex("#004ead"), BarTextColor = Color.White };
            IsPresented = false;
        }
        private void Homework_Lesson_Planning(object sender, EventArgs e)
        {
            Detail = new NavigationPage(new DrateTec.Home_Work()) { BarBackgroundColor = Color.FromHex("#004ead"), BarTextColor = Color.White };
            IsPresented = false;
        }
        private void Exam_Time_Table(object sender, EventArgs e)
        {
            Detail = new NavigationPage(new DrateTec.Exam_Time_Table()) { BarBackgroundColor = Color.FromHex("#004ead"), BarTextColor = Color.White };
            IsPresented = false;
        }
        private void Principals_Desk(object sender, EventArgs e)
        {
            Detail = new NavigationPage(new DrateTec.Principals_Desk()) { BarBackgroundColor = Color.FromHex("#004ead"), BarTextColor = Color.White };
            IsPresented = false;
        }
        
        /// <summary>
        /// The public event entry opens Event_Photo_Video.
        /// </summary>
        private void Event(object sender, EventArgs e)
        {
            Detail = new NavigationPage(new DrateTec.Event_Photo_Video()) { BarBackgroundColor = Color.FromHex("#004ead"), BarTextColor = Color.White };
            IsPresented = false;
        }
        private void Contact_Us(object sender, EventArgs e)
        {
            Detail = new NavigationPage(new DrateTec.Contact_Us()) { BarBackgroundColor = Color.FromHex("#004ead"), BarTextColor = Color.White };
            IsPresented = false;
        }

        /// Students Section from Here 
        private void Personal_Messages_Students(object sender, EventArgs e)
        {
            // The student handlers differ from the public ones only in the page type they place in
            // Detail, taken from the Students namespace.
            Detail = new NavigationPage(new DrateTec.School_Software.Students.Personal_Messages_Students()) { BarBackgroundColor = Color.FromHex("#004ead"), BarTextColor = Color.White };
            IsPresented = false;
        }

        private void Update_Students_Information_Students(object sender, EventArgs e)
        {
            Detail = new NavigationPage(new DrateTec.School_Software.Students.Students_Information()) { BarBackgroundColor = Color.FromHex("#004ead"), BarTextColor = Color.White };
            IsPresented = false;
        }

        private void Attendance_Students(object sender, EventArgs e)
        {
            Detail = new NavigationPage(new DrateTec.School_Software.Students.Attendance_Students()) { BarBackgroundColor = Color.FromHex("#004ead"), BarTextColor = Color.White };
            IsPresented = false;
        }

        private void Fees_Students(object sender, EventArgs e)
        {
            Detail = new NavigationPage(new DrateTec.School_Software.Students.Fees_Students()) { BarBackgroundColor = Color.FromHex("#004ead"), BarTextColor = Color.White };
            IsPresented = false;
        }
        private void Result_Students(object sender, EventArgs e)
        {
            Detail = new NavigationPage(new DrateTec.School_Software.Students.Result_Students()) { BarBackgroundColor = Color.FromHex("#004ead"), BarTextColor = Color.White };
            IsPresented = false;
        }
        private void Upload_Photo_Documents_Students(object sender, EventArgs e)
        {
            Detail = new NavigationPage(new DrateTec.School_Software.Students.Upload_Photo_Documents_Students()) { BarBackgroundColor = Color.FromHex("#004ead"), BarTextColor = Color.White };
            IsPresented = false;
        }
        private void Aadhar_Card_Scanner_Students(object sender, EventArgs e)
        {
            Detail = new NavigationPage(new DrateTec.School_Software.Students.Aadhar_Card_Scanner_Students()) { BarBackgroundColor = Color.FromHex("#004ead"), BarTextColor = Color.White };
            IsPresented = false;
        }
        private void Weekly_Time_Table_Students(object sender, EventArgs e)
        {
            Detail = new NavigationPage(new DrateTec.School_Software.Students.Weekly_Time_Table_Students()) { BarBackgroundColor = Color.FromHex("#004ead"), BarTextColor = Color.White };
            IsPresented = false;
        }

        private void Change_Password_Students(object sender, EventArgs e)
        {
            Detail = new NavigationPage(new DrateTec.School_Software.Students.Change_Password_Students()) { BarBackgroundColor = Color.FromHex("#004ead"), BarTextColor = Color.White };
            IsPresented = false;
        }

        /// <summary>
        /// Removes only the two flags and leaves the number, password and profile values in the
        /// properties. The save is started without waiting for it. The new MainPage then runs
        /// Initializing, finds no Logged_In key and shows the visitor menu.
        /// </summary>
        private void Log_Out_Students(object sender, EventArgs e)
        {
            Application.Current.Properties.Remove("Logged_In");
            Application.Current.Properties.Remove("Logged_In_Parents");
            Application.Current.SavePropertiesAsync();
            Application.Current.MainPage = new MainPage();
        }


 /// Teachers Section from Here 
        private void Upload_School_Notices_Teachers(object sender, EventArgs e)
        {
            // The teacher handlers open pages from the Teachers namespace and also close the menu
            // after the choice.
            Detail = new NavigationPage(new DrateTec.School_Software.Teachers.Upload_School_Notices_Teachers()) { BarBackgroundColor = Color.FromHex("#004ead"), BarTextColor = Color.White };
            IsPresented = false;
        }

        private void Upload_Homework_Teachers(object sender, EventArgs e)
        {
            Detail = new NavigationPage(new DrateTec.School_Software.Teachers.Upload_Homework_Teachers()) { BarBackgroundColor = Color.FromHex("#004ead"), BarTextColor = Color.White };
            IsPresented = false;
        }

        private void Send_Notifications_Teachers(object sender, EventArgs e)
        {
            Detail = new NavigationPage(new DrateTec.School_Software.Teachers.Send_Notifications_Teachers()) { BarBackgroundColor = Color.FromHex("#004ead"), BarTextColor = Color.White };
            IsPresented = false;
        }

        private void Send_SMS_Teachers(object sender, EventArgs e)
        {
            Detail = new NavigationPage(new DrateTec.School_Software.Teachers.Send_SMS_Teachers()) { BarBackgroundColor = Color.FromHex("#004ead"), BarTextColor = Color.White };
            IsPresented = false;
        }

        private void Attendance_Teachers(object sender, EventArgs e)
        {
            Detail = new NavigationPage(new DrateTec.School_Software.Teachers.Attendance_Teachers()) { BarBackgroundColor = Color.FromHex("#004ead"), BarTextColor = Color.White };
            IsPresented = false;
        }

        private void Result_Teachers(object sender, EventArgs e)
        {
            Detail = new NavigationPage(new DrateTec.School_Software.Teachers.Result_Teachers()) { BarBackgroundColor = Color.FromHex("#004ead"), BarTextColor = Color.White };
            IsPresented = false;
        }

        private void Fees_Teachers(object sender, EventArgs e)
        {
            Detail = new NavigationPage(new DrateTec.School_Software.Teachers.Fees_Teachers()) { BarBackgroundColor = Color.FromHex("#004ead"), BarTextColor = Color.White };
            IsPresented = false;
        }

        private void Weekly_Time_Table_Teachers(object sender, EventArgs e)
        {
            Detail = new NavigationPage(new DrateTec.School_Software.Teachers.Weekly_Time_Table_Teachers()) { BarBackgroundColor = Color.FromHex("#004ead"), BarTextColor = Color.White };
            IsPresented = false;
        }

        private void Update_Students_Information_Teachers(object sender, EventArgs e)
        {
            Detail = new NavigationPage(new DrateTec.School_Software.Teachers.Update_Students_Information_Teachers()) { BarBackgroundColor = Color.FromHex("#004ead"), BarTextColor = Color.White };
            IsPresented = false;
        }

        private void Personal_Messages_Teachers(object sender, EventArgs e)
        {
            Detail = new NavigationPage(new DrateTec.School_Software.Teachers.Personal_Messages_Teachers()) { BarBackgroundColor = Color.FromHex("#004ead"), BarTextColor = Color.White };
            IsPresented = false;
        }

        private void Change_Password_Teachers(object sender, EventArgs e)
        {
            Detail = new NavigationPage(new DrateTec.School_Software.Teachers.Change_Password_Teachers()) { BarBackgroundColor = Color.FromHex("#004ead"), BarTextColor = Color.White };
            IsPresented = false;
        }

        /// <summary>
        /// The teacher version of log-out: it removes the general and teacher flags and keeps the
        /// stored teacher number and password in the properties.
        /// </summary>
        private void Log_Out_Teachers(object sender, EventArgs e)
        {
            Application.Current.Properties.Remove("Logged_In");
            Application.Current.Properties.Remove("Logged_In_Teachers");
            Application.Current.SavePropertiesAsync();
            // Rebuilding the root page resets every button through a fresh run of Initializing.
            Application.Current.MainPage = new MainPage();
        }
    }
}
