/*
 * xUnit tests that drive the app's parent and teacher log-in flows through the in-memory device,
 * checking the screen text, alerts, Application.Properties, preferences and Firebase topics. Each
 * test launches the app, taps by visible text and types by field number, then compares
 * Phone.Screen with what Renderer draws: the top page's title, its labels, fields, buttons and web
 * addresses, then the menu. The school API answers from its data file, so changing that data or
 * calling ApiDown between steps decides what the app's next call sees. Validity asks the API
 * directly whether a Firebase token is registered.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using Android;
using Firebase.Iid;
using Firebase.Messaging;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace DrateTec.Tests
{
    public class LogInTests : AppTest
    {
        public LogInTests(SchoolApi api) : base(api) { }

        const string StudentMenu = "menu: School Notice | Personal Messages | Update Student Information | Homework / Lesson Planning | Attendance | Fees | Result | Upload Photo / Documents | Aadhar Card Scanner | Exam Time Table | Principal's Desk | Weekly Time Table | Events | Contact Us | Change Password | Log Out";
        const string TeacherMenu = "menu: Upload School Notices | Upload Homework | Send Notifications | Send SMS | Attendance | Result | Fees | Weekly Time Table | Update Student Information | School Notice | Personal Messages | Homework / Lesson Planning | Exam Time Table | Principal's Desk | Events | Contact Us | Change Password | Log Out";
        /// <summary>
        /// The public notice address carries no log-in details, unlike the logged-in notice
        /// addresses checked below.
        /// </summary>
        const string PublicNotice = "=== School Notice ===\nweb: http://school-portal.example/School_Software/App/Default.aspx?Version=5\n" + PublicMenu;

        /// <summary>
        /// Sorted ordinally so the assertions don't depend on subscription order; digits sort
        /// before letters, so "5-A" comes first.
        /// </summary>
        static string[] Topics() => FirebaseMessaging.Instance.Subscriptions.OrderBy(topic => topic, StringComparer.Ordinal).ToArray();

        /// <summary>
        /// The API answers with JSON strings, so success arrives as "OK" with its quotes, and it
        /// says OK only for an ID stored at a log-in sent with SaveFirebase_ID=true.
        /// </summary>
        static string Validity(string token) => Ask("Log_In/Get_Check_Firebase_Token_Validity_Dry_Run_for_App/?Firebase_ID=" + token);

        [Fact]
        public void Parents_log_in_alerts_each_bad_entry()
        {
            Launch();
            Tap("Log In");
            // The first tap opens the log-in page from the menu; this one taps that page's own
            // button with both fields empty.
            Tap("Log In");
            Assert.Equal("alert: Invalid Login Details - All Field are compulsore [Ok]", LastAlert());

            // Whitespace alone counts as empty, and after the alert both fields are cleared.
            Type(1, "  ");
            Type(2, "asha123");
            Tap("Log In");
            Assert.Equal("alert: Invalid Login Details - All Field are compulsore [Ok]", LastAlert());
            Assert.All(Renderer.Visible<Entry>(Renderer.Top), field => Assert.Equal("", field.Text));

            // The app itself refuses this number; its alert differs from the API's answer, which
            // is seen in the next step.
            Type(1, "6123456789");
            Type(2, "asha123");
            Tap("Log In");
            Assert.Equal("alert: Invalid Login Details - Invalid Mobile Number [Ok]", LastAlert());

            Type(1, "9876543210");
            Type(2, "wrong");
            Tap("Log In");
            // The text after the dash is the API's own answer for a wrong password, passed through
            // to the alert.
            Assert.Equal("alert: Invalid Log In Details. - Invalid mobile number or password. [Ok]", LastAlert());

            ApiDown();
            // Only the password is retyped, so the one change from the last step is the
            // unreachable API.
            Type(2, "asha123");
            Tap("Log In");
            Assert.Equal("alert: Unable to connect. - Unable to connect. Please check your internet connection. [Ok]", LastAlert());
            Assert.False(Xamarin.Forms.Application.Current.Properties.ContainsKey("Logged_In"));
        }

        [Fact]
        public void Parents_log_in_keeps_the_details_subscribes_the_topics_and_shows_the_student_menu()
        {
            LogIn("Log In", "9876543210", "asha123");
            var kept = Xamarin.Forms.Application.Current.Properties;
            // Properties hold the strings "true", not bools, so the comparison is with a string.
            Assert.Equal("true", kept["Logged_In_Parents"]);
            Assert.Equal("9876543210", kept["Mobile_No"]);
            // These match the API's answer shown in the address below: class and division as 5-A,
            // then the SMS groups and the bus number with spaces dropped, plus School.
            Assert.Equal(new[] { "5-A", "MusicClub", "Route7", "School", "Sports" }, Topics());
            Assert.Equal("=== School Notice ===\nweb: http://school-portal.example/School_Software/App/Default.aspx?General_Registration_No=1042&Students_Name=Asha Patil&Class=5&Division=A&Roll_No=12&Course_Name=SSC&Password=asha123&Permenant_Student_ID=S2019-1042&Bus_Number=Route 7&SMS_Groups=Sports$Music Club&Mobile_No=9876543210&Logged_In=true&Logged_In_Parents=true\n" + StudentMenu, Phone.Screen);
            // The token kept in the preferences is the one this log-in registered with the API.
            Assert.Equal("\"OK\"", Validity(Preference("FirebaseID")));
        }

        [Fact]
        public void Teachers_log_in_refuses_a_wrong_password_then_subscribes_Staff_and_shows_the_teacher_menu()
        {
            LogIn("Teachers Log In", "8765432109", "wrong");
            Assert.Equal("alert: Invalid Log In Details. - Invalid mobile number or password. [Ok]", LastAlert());

            // After the refusal the page is still open with the mobile number filled in, so only
            // the password is retyped.
            Type(2, "teach456");
            Tap("Log In");
            Assert.Equal("true", Xamarin.Forms.Application.Current.Properties["Logged_In_Teachers"]);
            // Teachers get Staff besides School, plus their SMS groups Staff Room and Exam Cell
            // without spaces.
            Assert.Equal(new[] { "ExamCell", "School", "Staff", "StaffRoom" }, Topics());
            Assert.Equal("true", Preference("Topic_Subscription_Staff"));
            Assert.Equal("=== School Notice ===\nweb: http://school-portal.example/School_Software/App/Default.aspx?Teachers_Mobile_No=8765432109&Teachers_Password=teach456&Teachers_Role=Class Teacher&Teachers_Access_To=Attendance,Homework&Teachers_Class_Division_Subjects=5-A Maths&Teachers_Notify=Yes&Teachers_OTP=4711&Teachers_SMS_Groups=Staff Room$Exam Cell&Logged_In=true&Logged_In_Teachers=true\n" + TeacherMenu, Phone.Screen);
        }

        [Fact]
        public void Passwords_with_reserved_characters_log_in_and_stay_logged_in_after_the_reload()
        {
            // Both passwords get &, + and #, which a URL query must escape; the API reads its data
            // file again on every call, so the change holds from the next call on.
            Api.Data(SchoolApi.DefaultData.Replace("asha123", "as&ha+1#").Replace("teach456", "te&ach+4#"));
            LogIn("Log In", "9876543210", "as&ha+1#");
            Assert.EndsWith(StudentMenu, Phone.Screen);
            // Percent-encoded as & to %26, + to %2B and # to %23; left raw, & would start a new
            // parameter and # would end the query.
            Assert.Contains("&Password=as%26ha%2B1%23&", Phone.Screen);
            // Logging out first makes the teacher log-in start from the public menu.
            Tap("Log Out");

            LogIn("Teachers Log In", "8765432109", "te&ach+4#");
            Assert.EndsWith(TeacherMenu, Phone.Screen);
            Assert.Contains("&Teachers_Password=te%26ach%2B4%23&", Phone.Screen);
        }

        [Fact]
        public void Forgot_password_checks_the_number_and_shows_the_APIs_answer()
        {
            Launch();
            Tap("Log In");
            Tap("Forgot Password?");
            Assert.StartsWith("=== Forgot Password ===", Phone.Screen);
            // Empty, then five digits, then a well-formed unknown number: the app refuses the
            // first two and the API the third.
            Tap("Send Password");
            Assert.Equal("alert: Invalid Login Details - All Field are compulsore [Ok]", LastAlert());
            Type(1, "12345");
            Tap("Send Password");
            Assert.Equal("alert: Invalid Login Details - Invalid Mobile Number [Ok]", LastAlert());
            Type(1, "9123456789");
            Tap("Send Password");
            Assert.Equal("alert: Forgot Password - This mobile number is not registered with the school. [Ok]", LastAlert());
            Type(1, "9876543210");
            Tap("Send Password");
            Assert.Equal("alert: Forgot Password - Your password has been sent by SMS to 9876543210. [Ok]", LastAlert());

            Tap("Teachers Log In");
            Tap("Forgot Password?");
            // The teachers' page asks the teachers' route, where the parent's number is unknown.
            Type(1, "9876543210");
            Tap("Send Password");
            Assert.Equal("alert: Forgot Password - This mobile number is not registered with the school. [Ok]", LastAlert());
            Type(1, "8765432109");
            Tap("Send Password");
            Assert.Equal("alert: Forgot Password - Your password has been sent by SMS to 8765432109. [Ok]", LastAlert());
            ApiDown();
            // The field still holds 8765432109, so only the API being down differs.
            Tap("Send Password");
            Assert.Equal("alert: Unable to connect. - Unable to connect. Please check your internet connection. [Ok]", LastAlert());

            Assert.True(Phone.Back());
            Phone.WaitStill();
            // Back leads from Forgot Password to the teachers' log-in page.
            Assert.StartsWith("=== Log In ===\nTeachers Log In", Phone.Screen);
        }

        [Fact]
        public void New_User_Registration_opens_the_registration_page()
        {
            Launch();
            Tap("Log In");
            Tap("New User Registration");
            Assert.Equal("=== New User Registration ===\nweb: http://school-portal.example/School_Software/App/New_Registration.aspx\n" + PublicMenu, Phone.Screen);
        }

        [Fact]
        public void Log_out_returns_parents_and_teachers_to_the_public_menu()
        {
            LogIn("Log In", "9876543210", "asha123");
            Tap("Log Out");
            Assert.Equal(PublicNotice, Phone.Screen);

            LogIn("Teachers Log In", "8765432109", "teach456");
            Tap("Log Out");
            Assert.Equal(PublicNotice, Phone.Screen);
            Assert.False(Xamarin.Forms.Application.Current.Properties.ContainsKey("Logged_In"));
        }

        [Fact]
        public void A_kept_log_in_with_a_refused_token_fetches_a_new_one_and_logs_in_again()
        {
            LogIn("Log In", "9876543210", "asha123");
            // The new token differs from the one the API stored at log-in, so the API refuses it
            // until the app registers it.
            FirebaseInstanceId.Instance.RefreshToken();
            var token = Preference("FirebaseID");
            Assert.NotEqual("\"OK\"", Validity(token));

            // Relaunching with the kept log-in checks the token and, once refused, logs in again
            // with the kept details, which registers the new token.
            Launch();
            Assert.Equal("\"OK\"", Validity(token));
            Assert.EndsWith(StudentMenu, Phone.Screen);
        }

        [Fact]
        public void A_kept_log_in_that_cannot_be_checked_shows_No_Internet_and_stays_kept()
        {
            foreach (var (menuButton, mobile, password, call) in new[] { ("Log In", "9876543210", "asha123", "Parents_Log_In"), ("Teachers Log In", "8765432109", "teach456", "Teachers_Log_In") })
            {
                // Each round starts from a fresh device, so the parent's kept log-in doesn't carry
                // into the teacher's round.
                Phone.Reset();
                HttpClient.DefaultProxy = new WebProxy(Api.Address);
                LogIn(menuButton, mobile, password);
                // The name given is part of this kind's log-in route, which the relaunch uses to
                // check the kept log-in.
                ApiDownFor(call);

                Launch();
                Assert.Equal("=== No Internet ===\nUnable to Connect. Please check your Internet Connection and then reopen the App.", Phone.Screen);
                // Without an answer the kept log-in is not dropped, so a later launch can check it
                // again.
                Assert.True(Xamarin.Forms.Application.Current.Properties.ContainsKey("Logged_In"));
            }
        }

        [Fact]
        public void A_kept_log_in_that_the_API_refuses_is_forgotten()
        {
            LogIn("Teachers Log In", "8765432109", "teach456");
            // With the password changed in the API's data, the relaunch's check of the kept log-in
            // is refused.
            Api.Data(SchoolApi.DefaultData.Replace("teach456", "changed"));

            Launch();
            Assert.Equal(PublicNotice, Phone.Screen);
            Assert.False(Xamarin.Forms.Application.Current.Properties.ContainsKey("Logged_In"));
        }
    }
}
