/*
 * Drives the app's push-message and token handling through the Firebase classes, each test
 * starting on a fresh device. Messages go in through FirebaseMessaging.Instance.Deliver, and the
 * test reads what happened from Phone.Notifications. Token and topic state is read back from the
 * preferences the app writes. The token and topic tests call ApiDown before Launch, so every API
 * call fails to connect while they run.
 */
using System;
using System.Linq;
using Android;
using Android.Content;
using DrateTec.Droid;
using DrateTec.Interface;
using Firebase.Iid;
using Firebase.Messaging;
using Xamarin.Forms;
using Xunit;

namespace DrateTec.Tests
{
    public class PushTests : AppTest
    {
        public PushTests(SchoolApi api) : base(api) { }

        [Fact]
        public void A_message_shows_New_Message_with_its_body_and_replaces_the_last()
        {
            FirebaseMessaging.Instance.Deliver(new RemoteMessage("Sports day on Friday"));
            FirebaseMessaging.Instance.Deliver(new RemoteMessage("School closed on Monday"));

            // Two deliveries leave a single notification under key 0, so the second message
            // replaced the first and only its body remains.
            var shown = Assert.Single(Phone.Notifications);
            Assert.Equal(0, shown.Key);
            Assert.Equal("New Message", shown.Value.Title);
            Assert.Equal("School closed on Monday", shown.Value.Text);
            Assert.Equal(Resource.Drawable.rnd, shown.Value.SmallIcon);
            Assert.True(shown.Value.AutoCancel);
            Assert.Equal(typeof(MainActivity), shown.Value.ContentIntent.Intent.Component);
            Assert.Equal(ActivityFlags.ClearTop, shown.Value.ContentIntent.Intent.Flags);
        }

        [Fact]
        public void A_message_with_no_notification_part_shows_nothing()
        {
            // A message with a null notification part must not post anything, not even an empty
            // notification.
            FirebaseMessaging.Instance.Deliver(new RemoteMessage(null));
            Assert.Empty(Phone.Notifications);
        }

        [Fact]
        public void A_token_refresh_keeps_the_new_token()
        {
            ApiDown();
            Launch();
            // The old token is read before the refresh, so NotEqual proves the refresh made a new
            // token, and the next assertion proves the new one was saved.
            var old = Preference("FirebaseID");
            FirebaseInstanceId.Instance.RefreshToken();
            Assert.NotEqual(old, FirebaseInstanceId.Instance.Token);
            Assert.Equal(FirebaseInstanceId.Instance.Token, Preference("FirebaseID"));
        }

        [Fact]
        public void Topic_subscriptions_keep_their_flags_and_names_and_stop_at_a_refused_group()
        {
            ApiDown();
            Launch();
            var topics = DependencyService.Get<IFirebase_Topic_Interface>();

            Assert.True(topics.Firebase_Topic_Subscription_Staff());
            Assert.Equal("true", Preference("Topic_Subscription_Staff"));
            Assert.True(topics.Firebase_Topic_Subscription_Class("7-B"));
            Assert.Equal("7-B", Preference("Topic_Subscription_Class"));
            Assert.True(topics.Firebase_Topic_Subscription_Transport_Route("Route 12"));
            Assert.Equal("Route 12", Preference("Topic_Subscription_Route"));
            // A route name containing a slash makes the call return false, and the subscription
            // list below holds no Route13 topic.
            Assert.False(topics.Firebase_Topic_Subscription_Transport_Route("Route/13"));
            // Groups are tried in order and stop at the first refusal. Chess Club subscribes as
            // ChessClub, Art/Craft is refused, and Drama is never reached. The joined string is
            // still saved exactly as it was passed in.
            Assert.False(topics.Firebase_Topic_Subscription_SMS_Groups(new[] { "Chess Club", "Art/Craft", "Drama" }, "Chess Club$Art/Craft$Drama"));
            Assert.Equal("Chess Club$Art/Craft$Drama", Preference("Topic_Subscription_SMS_Group"));
            // Topic names lose their spaces, so "Route 12" becomes Route12. School comes from
            // launch, and the ordinal sort makes the check independent of the order the
            // subscriptions were made in.
            Assert.Equal(new[] { "7-B", "ChessClub", "Route12", "School", "Staff" }, FirebaseMessaging.Instance.Subscriptions.OrderBy(t => t, StringComparer.Ordinal));
            Assert.Equal(FirebaseInstanceId.Instance.Token, topics.Get_Firebase_ID());
        }
    }
}
