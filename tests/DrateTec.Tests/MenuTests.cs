/*
 * Checks that every menu button opens the right page, for a visitor, a logged-in student and a
 * logged-in teacher. Each test builds a list of rows: the button text, the page title it expects
 * and the first screen line it expects. TapEach takes that list, compares the whole visible menu
 * with the rows' button texts in order, and then taps each button in turn. The rows common to all
 * three menus live in Shared. The visitor and teacher lists concatenate Shared, while the student
 * list looks its rows up by button text, because they sit between the student's own rows.
 */
using System.Linq;
using Android;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace DrateTec.Tests
{
    public class MenuTests : AppTest
    {
        public MenuTests(SchoolApi api) : base(api) { }

        /// <summary>
        /// A web page shows on screen as "web: " followed by its address, so each row appends only
        /// the path after this prefix.
        /// </summary>
        const string Portal = "web: http://school-portal.example/";

        // Each menu button, in the menu's order, with the page title and first line that it opens.
        static readonly string[][] Shared =
        {
            new[] { "Homework / Lesson Planning", "Homework / Lesson Planning", Portal + "portal20182019/School_Software/App/Homework.aspx" },
            new[] { "Exam Time Table", "Exam Time Table", Portal + "School_Software/App/Exam_Time_Table.aspx" },
            new[] { "Principal's Desk", "Principals Desk", Portal + "School_Software/App/Principals_Desk.aspx" },
            new[] { "Events", "Event Photos / Videos", Portal + "School_Software/App/Event_Photo_Video.aspx" },
            new[] { "Contact Us", "Contact Us", Portal + "School_Software/App/Contact_Us.aspx" },
        };

        /// <summary>
        /// Each row is three strings: [0] the button text, [1] the title shown between "===" marks,
        /// and [2] the start of the next line. The rows must be in menu order, because the first
        /// assertion compares the two sequences element by element.
        /// </summary>
        static void TapEach(params string[][] buttons)
        {
            // Log Out is filtered out of the rendered menu, so no row ever lists it. Any other
            // extra, missing or reordered button fails here, before any tap.
            Assert.Equal(buttons.Select(button => button[0]), Renderer.Menu.Select(button => button.Text).Where(text => text != "Log Out"));
            foreach (var button in buttons)
            {
                Tap(button[0]);
                // StartsWith is used rather than Equal because more screen text can follow the
                // first line. For example, the Events row expects "=== Event Photos / Videos
                // ===\n" followed by the portal address of its page.
                Assert.StartsWith("=== " + button[1] + " ===\n" + button[2], Phone.Screen);
            }
        }

        [Fact]
        public void Each_public_menu_button_opens_its_page()
        {
            Launch();
            // The visitor's own three rows come first and Shared follows, which matches the menu
            // order. Both log-in buttons open a page titled Log In and differ only in the line
            // after the title.
            TapEach(new[] { new[] { "School Notice", "School Notice", Portal + "School_Software/App/Default.aspx?Version=5" },
                new[] { "Log In", "Log In", "Parents Log In" },
                new[] { "Teachers Log In", "Log In", "Teachers Log In" } }.Concat(Shared).ToArray());
        }

        [Fact]
        public void Each_student_menu_button_opens_its_page()
        {
            const string Students = Portal + "portal/School_Software/App/School_Software/Students/";
            // Logs in with the Log In button. After that, the student's School Notice address
            // carries a registration number instead of Version=5.
            LogIn("Log In", "9876543210", "asha123");
            // Keyed by button text so each shared row can be dropped into its own place among the
            // student rows. ToDictionary would throw if two rows had the same button text.
            var shared = Shared.ToDictionary(button => button[0]);
            TapEach(
                new[] { "School Notice", "School Notice", Portal + "School_Software/App/Default.aspx?General_Registration_No=1042&" },
                new[] { "Personal Messages", "Personal Messages", Students + "Personal_Messages_Students.aspx" },
                new[] { "Update Student Information", "Update Students Information", Students + "Students_Information.aspx" },
                shared["Homework / Lesson Planning"],
                new[] { "Attendance", "Attendance Students", Students + "Attendance_Students.aspx" },
                new[] { "Fees", "Fees", Students + "Fees_Students.aspx" },
                new[] { "Result", "Result", Students + "Result_Students.aspx" },
                new[] { "Upload Photo / Documents", "Upload Photo / Documents", Portal + "session20182019/School_Software/App/School_Software/Students/Upload_Photo_Documents_Students.aspx" },
                new[] { "Aadhar Card Scanner", "Aadhar Card Scanner", "Aadhar Card Scanner Under Construction" },
                shared["Exam Time Table"],
                shared["Principal's Desk"],
                new[] { "Weekly Time Table", "Weekly Time Table", Portal + "session20182019/School_Software/App/School_Software/Students/Weekly_Time_Table_Students.aspx" },
                shared["Events"],
                shared["Contact Us"],
                new[] { "Change Password", "Change Password", Students + "Change_Password_Students.aspx" });
        }

        [Fact]
        public void Each_teacher_menu_button_opens_its_page()
        {
            const string Teachers = Portal + "portal20182019/School_Software/App/School_Software/Teachers/";
            LogIn("Teachers Log In", "8765432109", "teach456");
            // The teacher menu runs its own eleven rows, then Shared, then Change Password
            // appended last, and that is the order the rendered menu is asserted in.
            TapEach(new[]
            {
                new[] { "Upload School Notices", "Upload School Notice", Portal + "portal/School_Software/App/School_Software/Teachers/Upload_School_Notices_Teachers.aspx" },
                new[] { "Upload Homework", "Upload Homework", Teachers + "Upload_Homework_Teachers.aspx" },
                new[] { "Send Notifications", "Send Notifications", Teachers + "Send_Notifications_Teachers.aspx" },
                new[] { "Send SMS", "Send SMS", Teachers + "Send_SMS_Teachers.aspx" },
                new[] { "Attendance", "Attendance", Teachers + "Attendance_Teachers.aspx" },
                new[] { "Result", "Result", Teachers + "Result_Teachers.aspx" },
                new[] { "Fees", "Fees", Teachers + "Fees_Teachers.aspx" },
                new[] { "Weekly Time Table", "Weekly Time Table", Portal + "portal/School_Software/App/School_Software/Teachers/Weekly_Time_Table_Teachers.aspx" },
                new[] { "Update Student Information", "Update Students Information", Teachers + "Update_Students_Information_Teachers.aspx" },
                new[] { "School Notice", "School Notice", Portal + "School_Software/App/Default.aspx?Teachers_Mobile_No=8765432109&" },
                new[] { "Personal Messages", "Personal Messages", Teachers + "Personal_Messages_Teachers.aspx" },
            }.Concat(Shared).Append(new[] { "Change Password", "Change Password", Teachers + "Change_Password_Teachers.aspx" }).ToArray());
        }
    }
}
