/*
 * Receives Firebase Cloud Messaging messages while this service handles the event, and shows the
 * body of the notification payload as a local notification that opens MainActivity when tapped.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Firebase.Messaging;
using System.Collections.Generic;
using Android.Support.V4.App;

namespace DrateTec.Droid
{
    [Service]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class MyFirebaseMessagingService : FirebaseMessagingService
    {
        public override void OnMessageReceived(RemoteMessage message)
        {
            // Any failure is swallowed, including a message with no notification payload, so no
            // notification is shown for it.
            try
            {//Message.GetNotification() may be empty
                base.OnMessageReceived(message);

                // These are the messages sent from the Firebase Console
                var body = message.GetNotification().Body;

                SendNotification(body);
            }
            catch { }
        }
        void SendNotification(string messageBody)
        {
            try
            {
                var intent = new Intent(this, typeof(MainActivity));
                // ClearTop brings an existing MainActivity to the front instead of stacking a new
                // one, and OneShot lets the pending intent fire only once.
                intent.AddFlags(ActivityFlags.ClearTop);
                var pendingIntent = PendingIntent.GetActivity(this, 0, intent, PendingIntentFlags.OneShot);

                var notificationBuilder = new NotificationCompat.Builder(this)//Android Support Library
                    .SetSmallIcon(Resource.Drawable.rnd)
                    .SetContentTitle("New Message")
                    .SetContentText(messageBody)
                    .SetAutoCancel(true)
                    .SetContentIntent(pendingIntent);

                var notificationManager = NotificationManagerCompat.From(this);
                // The fixed id 0 makes each new message replace the previous notification rather
                // than add another one.
                notificationManager.Notify(0, notificationBuilder.Build());
            }
            catch { }
        }
        void SendNotification(string messageBody, IDictionary<string, string> data)
        {
        }
    }
}
