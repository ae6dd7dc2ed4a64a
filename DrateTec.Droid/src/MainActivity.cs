using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Content;
using DrateTec.Droid;
using DrateTec;
using Firebase.Messaging;
using Firebase.Iid;
using Firebase;
using Android;
using Android.Gms.Common;
using Android.Util;
using Xamarin.Forms.Platform.Android;
using Android.Support.V4.App;
using Xamarin.Forms;
using static Xamarin.Forms.Device;
using Xamarin.Forms.StyleSheets;

namespace DrateTec.Droid
{
    /// <summary>
    /// Handling screen size and orientation changes here keeps the activity, and the start-up work
    /// in OnCreate, from being recreated on rotation.
    /// </summary>
    [Activity(Label = "DALVINOR", Icon = "@drawable/icon1", Theme = "@style/MainTheme", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainActivity : FormsAppCompatActivity
    {
        static readonly string TAG = "MainActivity";

        internal static readonly string CHANNEL_ID = "my_notification_channel";
        internal static readonly int NOTIFICATION_ID = 100;
        protected override void OnCreate(Bundle bundle)
        {
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;

            base.OnCreate(bundle);

            // The result is ignored; when the error cannot be resolved by the user the activity is
            // finished, but the rest of OnCreate still runs.
            IsPlayServicesAvailable();
            // The channel must exist before any notification is posted on Android 8 and later.
            CreateNotificationChannel();

            //1.Get Firebase ID
            string refreshedToken = "";
            try
            {
                refreshedToken = FirebaseInstanceId.Instance.Token;

                //Save the token on the device for future use
                ISharedPreferencesEditor editor = Android.App.Application.Context.GetSharedPreferences("FirebaseID", FileCreationMode.Private).Edit();
                editor.PutString("FirebaseID", refreshedToken);
                editor.Commit();
            }
            catch
            { }

            // Fewer than 20 characters counts as no token, so Firebase is initialised again and
            // the token read once more.
            if (refreshedToken == null || refreshedToken.Length < 20)
            {//if still empty try re-appnitializing Firebase
                try
                {
                    FirebaseApp.InitializeApp(this);
                }
                catch { }
                try
                {
                    refreshedToken = FirebaseInstanceId.Instance.Token;

                    //Save the token on the device for future use
                    ISharedPreferencesEditor editor = Android.App.Application.Context.GetSharedPreferences("FirebaseID", FileCreationMode.Private).Edit();
                    editor.PutString("FirebaseID", refreshedToken);
                    editor.Commit();
                }
                catch
                { }
            }


            //2.Subscribe to Firebase PubSubb Topics

            //2.a. School topic:
            Firebase_Topic_Subscription_Service Firebase_Topic_Service = new Firebase_Topic_Subscription_Service();
            // Both checks test the local value, which the calls below do not update, so when it is
            // still short both fallbacks run.
            if (refreshedToken == null || refreshedToken.Length < 20)
            {
                try
                {
                    Firebase_Topic_Service.OnTokenRefresh();
                }
                catch { }
            }

            if (refreshedToken == null || refreshedToken.Length < 20)
            {
                try
                {
                    Firebase_Topic_Service.Get_Firebase_ID();
                }
                catch { }
            }

            try
            {
                // The school topic is subscribed on every start, whether or not a token was found.
                Firebase_Topic_Service.Firebase_Topic_Subscription_School();
            }
            catch { }

            //3.Load Page:
            Xamarin.Forms.Forms.Init(this, bundle);

            LoadApplication(new App());

            // Extras are only logged, e.g. the data keys present when the app is opened from a
            // notification.
            if (Intent.Extras != null)
            {
                foreach (var key in Intent.Extras.KeySet())
                {
                    var value = Intent.Extras.GetString(key);
                    Log.Debug(TAG, "Key: {0} Value: {1}", key, value);
                }
            }
        }
        public bool IsPlayServicesAvailable()//Check if Phone has latest Google Play Services
        {//Play Services are neccesary for FirebasePub/Sub
            int resultCode = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this);
            if (resultCode != ConnectionResult.Success)
            {
                if (!GoogleApiAvailability.Instance.IsUserResolvableError(resultCode))
                    Finish();
                return false;
            }
            else
            {
                return true;
            }
        }

        void CreateNotificationChannel()
        {
            if (Build.VERSION.SdkInt < BuildVersionCodes.O)
            {
                // Notification channels are new in API 26(Android 8), and not a part of the
                // support library. There is no need to create a notification
                // channel on older versions of Android.
                return;
            }

            var channel = new NotificationChannel(CHANNEL_ID, "FCM Notifications", NotificationImportance.Default)
            {
                Description = "Firebase Cloud Messages appear in this channel"
            };
            var notificationManager = (NotificationManager)GetSystemService(Android.Content.Context.NotificationService);
            notificationManager.CreateNotificationChannel(channel);
        }

        /// <summary>
        /// data is null when the started activity returns without a result intent, for example when
        /// it is cancelled.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Android.App.Result resultCode, Intent data)
        {
            var result = data?.GetStringExtra("response");
        }
    }
}
