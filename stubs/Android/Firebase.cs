// Stand-in for Firebase (FirebaseApp, instance ID and Cloud Messaging) on the one in-memory device:
// the device's push token, its topic subscriptions, and the push service's calls into the app's
// registered services (token refresh, message delivery).
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content;

namespace Firebase
{
    public class FirebaseApp
    {
        public static FirebaseApp Instance { get; private set; }

        public static FirebaseApp InitializeApp(Context context) => Instance ??= new FirebaseApp();
    }
}

namespace Firebase.Iid
{
    public class FirebaseInstanceId
    {
        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();

        string token;

        // The device's token: made once at random and kept.
        public string Token
        {
            get { lock (this) return token ??= Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant(); }
        }

        // The push service's part: a new token, then OnTokenRefresh of each registered service.
        public void RefreshToken()
        {
            Forget();
            Android.Phone.StartServices<FirebaseInstanceIdService>("com.google.firebase.INSTANCE_ID_EVENT", service => service.OnTokenRefresh());
        }

        internal void Forget()
        {
            lock (this) token = null;
        }
    }

    public class FirebaseInstanceIdService : Service
    {
        public virtual void OnTokenRefresh() { }
    }
}

namespace Firebase.Messaging
{
    public class FirebaseMessaging
    {
        public static FirebaseMessaging Instance { get; } = new FirebaseMessaging();

        static readonly Regex TopicName = new Regex("^[a-zA-Z0-9-_.~%]+$");

        public HashSet<string> Subscriptions { get; } = new HashSet<string>();

        public void SubscribeToTopic(string topic)
        {
            if (topic == null || !TopicName.IsMatch(topic))
                throw new ArgumentException("Invalid topic name: " + topic);
            lock (Subscriptions) Subscriptions.Add(topic);
        }

        // The push service's part: hands a message to OnMessageReceived of each registered service.
        public void Deliver(RemoteMessage message)
        {
            Android.Phone.StartServices<FirebaseMessagingService>("com.google.firebase.MESSAGING_EVENT", service => service.OnMessageReceived(message));
        }
    }

    public class FirebaseMessagingService : Service
    {
        public virtual void OnMessageReceived(RemoteMessage message) { }
    }

    public class RemoteMessage
    {
        readonly Notification notification;

        // A null body makes a message with no notification part.
        public RemoteMessage(string body)
        {
            notification = body == null ? null : new Notification(body);
        }

        public Notification GetNotification() => notification;

        public class Notification
        {
            internal Notification(string body) { Body = body; }

            public string Body { get; }
        }
    }
}
