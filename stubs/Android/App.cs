// Stand-in for Android's Android.App, Android.OS and Android.Util, Google Play services'
// availability check and the support library's notification helpers. Notifications and channels
// are kept by the one in-memory device (Android.Phone), which prints what it shows.
using System;
using System.Collections.Generic;
using Android.Content;

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1 }

    public enum NotificationImportance { Default = 3 }

    [Flags]
    public enum PendingIntentFlags { OneShot = 0x40000000 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
    }

    public class Application : Context
    {
        public static Context Context { get; } = new Application();
    }

    public class Activity : Context
    {
        public Intent Intent { get; set; }
        public bool IsFinishing { get; private set; }

        // The device launches an activity by creating it and calling OnCreate with its launch Intent.
        internal void Launch(Intent intent)
        {
            Intent = intent;
            OnCreate(null);
        }

        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState) { }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }

        public void Finish() => IsFinishing = true;
    }

    public class Service : Context { }

    public class NotificationChannel
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
            Name = name;
            Importance = importance;
        }

        public string Id { get; }
        public string Name { get; }
        public NotificationImportance Importance { get; }
        public string Description { get; set; }
    }

    public class NotificationManager
    {
        internal static readonly Dictionary<string, NotificationChannel> Channels = new Dictionary<string, NotificationChannel>();

        public void CreateNotificationChannel(NotificationChannel channel)
        {
            lock (Channels) Channels[channel.Id] = channel;
        }
    }

    public class Notification
    {
        public int SmallIcon { get; internal set; }
        public string Title { get; internal set; }
        public string Text { get; internal set; }
        public bool AutoCancel { get; internal set; }
        public PendingIntent ContentIntent { get; internal set; }
    }

    public class PendingIntent
    {
        PendingIntent(Intent intent, PendingIntentFlags flags)
        {
            Intent = intent;
            Flags = flags;
        }

        public Intent Intent { get; }
        public PendingIntentFlags Flags { get; }

        /// <summary>
        /// Unlike Android, this stub ignores the context and requestCode, so every call gives a new
        /// PendingIntent that only wraps the intent and flags.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(intent, flags);
    }
}

namespace Android.OS
{
    public enum BuildVersionCodes { O = 26, Tiramisu = 33 }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// Fixed at API level 33 here, whereas Android reports the running device's level.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Tiramisu;
        }
    }

    public class Bundle
    {
        readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public ICollection<string> KeySet() => values.Keys;

        public string GetString(string key) => values.TryGetValue(key, out var value) ? value : null;
    }
}

namespace Android.Util
{
    public static class Log
    {
        public static int Debug(string tag, string format, params object[] args)
        {
            Console.Error.WriteLine("D/" + tag + ": " + string.Format(format, args));
            // Always returns 0 and writes to standard error, while Android's Log.Debug writes to
            // logcat and returns the number of bytes written.
            return 0;
        }
    }
}

namespace Android.Gms.Common
{
    public static class ConnectionResult
    {
        public const int Success = 0;
    }

    // The stand-in device always has Google Play services.
    public class GoogleApiAvailability
    {
        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();

        public int IsGooglePlayServicesAvailable(Context context) => ConnectionResult.Success;

        public bool IsUserResolvableError(int errorCode) => errorCode >= 1 && errorCode <= 3;
    }
}

namespace Android.Support.V4.App
{
    using Android.App;

    public static class NotificationCompat
    {
        public class Builder
        {
            readonly Notification notification = new Notification();

            /// <summary>
            /// The context is ignored, and Build hands back the same Notification each time, where
            /// the support library builds a new one on each call.
            /// </summary>
            public Builder(Context context) { }

            public Builder SetSmallIcon(int icon) { notification.SmallIcon = icon; return this; }
            public Builder SetContentTitle(string title) { notification.Title = title; return this; }
            public Builder SetContentText(string text) { notification.Text = text; return this; }
            public Builder SetAutoCancel(bool autoCancel) { notification.AutoCancel = autoCancel; return this; }
            public Builder SetContentIntent(PendingIntent intent) { notification.ContentIntent = intent; return this; }
            public Notification Build() => notification;
        }
    }

    public class NotificationManagerCompat
    {
        public static NotificationManagerCompat From(Context context) => new NotificationManagerCompat();

        // The same id replaces the notification shown under it.
        public void Notify(int id, Notification notification) => Android.Phone.Notify(id, notification);
    }
}
