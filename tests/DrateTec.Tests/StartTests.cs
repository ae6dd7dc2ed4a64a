/*
 * Checks what the app shows and stores at launch in three cases: no API connection, no newer
 * version, and a newer version offered. The update test raises the data's Latest_Version from 13
 * to 14 before launching. The AppTest constructor puts the default data back for the next test.
 */
using Android;
using Firebase.Iid;
using Firebase.Messaging;
using Xunit;

namespace DrateTec.Tests
{
    public class StartTests : AppTest
    {
        public StartTests(SchoolApi api) : base(api) { }

        [Fact]
        public void Without_the_API_the_token_is_kept_School_subscribed_and_No_Internet_shown()
        {
            ApiDown();
            Launch();
            Assert.Equal(FirebaseInstanceId.Instance.Token, Preference("FirebaseID"));
            // Only a minimum length is checked, because the token's exact value is not fixed.
            Assert.True(Preference("FirebaseID").Length >= 20);
            Assert.Equal(new[] { "School" }, FirebaseMessaging.Instance.Subscriptions);
            Assert.Equal("true", Preference("Topic_Subscription_School"));
            Assert.True(Phone.Channels.ContainsKey("my_notification_channel"));
            Assert.Equal("=== No Internet ===\nUnable to Connect. Please check your Internet Connection and then reopen the App.", Phone.Screen);
        }

        [Fact]
        public void With_no_update_the_public_menu_and_School_Notice_show()
        {
            Launch();
            Assert.Equal("=== School Notice ===\nweb: http://school-portal.example/School_Software/App/Default.aspx?Version=5\n" + PublicMenu, Phone.Screen);
        }

        [Fact]
        public void With_an_update_offered_the_App_Update_page_shows()
        {
            // Replace needs this exact text in the data file. If it does not match, the data stays
            // unchanged and the launch shows the normal School Notice start.
            Api.Data(SchoolApi.DefaultData.Replace("\"Latest_Version\": 13", "\"Latest_Version\": 14"));
            Launch();
            Assert.Equal("=== App Update ===\nweb: http://school-portal.example/School_Software/App/App_Update.aspx", Phone.Screen);
        }
    }
}
