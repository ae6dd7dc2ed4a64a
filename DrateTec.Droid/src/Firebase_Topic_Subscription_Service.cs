/*
 * Acts as the Android implementation of the shared Firebase topic interface for Xamarin.Forms, and
 * as a service that receives Firebase instance-ID events. It reads the Firebase token and saves it
 * in the private "FirebaseID" preferences file under the same key, so other code can read it
 * later. Each subscription method subscribes the device to one or more Firebase topics and records
 * what was subscribed in its own preferences file. These methods catch exceptions and return false
 * instead of throwing. The only state they share is the preferences files and the Firebase
 * singletons.
 */
using Android.App;
using Android.Content;
using Firebase;
using Firebase.Iid;
using Firebase.Messaging;
using System;

[assembly: Xamarin.Forms.Dependency(typeof(DrateTec.Droid.Firebase_Topic_Subscription_Service))]
namespace DrateTec.Droid
{
    [Service]
    [IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]
    public class Firebase_Topic_Subscription_Service : Firebase.Iid.FirebaseInstanceIdService, Interface.IFirebase_Topic_Interface
    {
        // Android calls this when the token changes, and Get_Firebase_ID and MainActivity also
        // call it directly. Initializing the app first lets FirebaseInstanceId.Instance resolve
        // even if Firebase was not started yet.
        public override void OnTokenRefresh()
        {
            FirebaseApp.InitializeApp(Application.Context);
            //Get the current token
            var refreshedToken = FirebaseInstanceId.Instance.Token;

            //Save the token on the device for future use
            ISharedPreferencesEditor editor = Application.Context.GetSharedPreferences("FirebaseID", FileCreationMode.Private).Edit();
            editor.PutString("FirebaseID", refreshedToken);
            editor.Commit();
        }
        // The token is read up to three times: through OnTokenRefresh, then directly, then after
        // re-initializing Firebase if it still looks missing. Each read that succeeds overwrites
        // the stored value, and failures are ignored so the caller always gets a return value.
        public string Get_Firebase_ID()
        {
            try
            {
                OnTokenRefresh();
            }
            catch { }
            string refreshedToken = "";
            try
            {
                refreshedToken = FirebaseInstanceId.Instance.Token;

                //Save the token on the device for future use
                ISharedPreferencesEditor editor = Application.Context.GetSharedPreferences("FirebaseID", FileCreationMode.Private).Edit();
                editor.PutString("FirebaseID", refreshedToken);
                editor.Commit();
            }
            catch
            { }

            // A token that is null or shorter than 20 characters counts as not issued yet, which
            // triggers one more initialize-and-read attempt.
            if (refreshedToken == null || refreshedToken.Length < 20)
            {//if still empty try re-appnitializing Firebase
                try
                {
                    FirebaseApp.InitializeApp(Application.Context);
                }
                catch { }
                try
                {
                    refreshedToken = FirebaseInstanceId.Instance.Token;

                    //Save the token on the device for future use
                    ISharedPreferencesEditor editor = Application.Context.GetSharedPreferences("FirebaseID", FileCreationMode.Private).Edit();
                    editor.PutString("FirebaseID", refreshedToken);
                    editor.Commit();
                }
                catch
                { }
            }

            return refreshedToken.ToString();
        }
        // The stored value is the literal "true", which only marks that the subscription
        // succeeded.
        public bool Firebase_Topic_Subscription_School()
        {
            try
            {
                FirebaseMessaging.Instance.SubscribeToTopic("School");//Firebase Pub/Sub
                ISharedPreferencesEditor editor = Application.Context.GetSharedPreferences("Topic_Subscription_School", FileCreationMode.Private).Edit();
                editor.PutString("Topic_Subscription_School", "true");
                editor.Commit();
                return true;
            }
            catch { return false; }
        }
        // The topic is passed to Firebase unchanged, and its name is stored. A later call
        // overwrites the stored name, so only the most recent class topic is kept.
        public bool Firebase_Topic_Subscription_Class(string Topic)
        {
            try
            {
                FirebaseMessaging.Instance.SubscribeToTopic(Topic);//Firebase Pub/Sub
                ISharedPreferencesEditor editor = Application.Context.GetSharedPreferences("Topic_Subscription_Class", FileCreationMode.Private).Edit();
                editor.PutString("Topic_Subscription_Class", Topic);
                editor.Commit();
                return true;
            }
            catch { return false; }
        }
        // Spaces are removed only for the subscription. For example, "Route 5" subscribes to
        // "Route5" but stores "Route 5".
        public bool Firebase_Topic_Subscription_Transport_Route(string Topic)
        {
            try
            {//Firebase Pub/Sub
                FirebaseMessaging.Instance.SubscribeToTopic(Topic.Replace(" ", ""));//Topics can only contain letters, numbers and hyphens
                ISharedPreferencesEditor editor = Application.Context.GetSharedPreferences("Topic_Subscription_Route", FileCreationMode.Private).Edit();
                editor.PutString("Topic_Subscription_Route", Topic);
                editor.Commit();
                return true;
            }
            catch (Exception) { return false; }
        }
        // The group string is saved before any subscription, so it stays saved even if a
        // subscription later fails. The loop stops at the first failure and returns false, while
        // earlier topics stay subscribed. Only the subscribe call is inside the try, so a null
        // array throws from Topic.Length.
        public bool Firebase_Topic_Subscription_SMS_Groups(string[] Topic, string SMS_Groups)
        {
            //First save SMS Groups subscribed
            ISharedPreferencesEditor editor = Application.Context.GetSharedPreferences("Topic_Subscription_SMS_Group", FileCreationMode.Private).Edit();
            editor.PutString("Topic_Subscription_SMS_Group", SMS_Groups);
            editor.Commit();
            //Subscribe to Firebase Topic of each SMS Group
            for (int i = 0; i < Topic.Length; i++)
            {
                try
                {//Firebase Pub/Sub
                    FirebaseMessaging.Instance.SubscribeToTopic(Topic[i].Replace(" ", ""));//Topics can only contain letters, numbers and hyphens
                }
                catch (Exception)
                { return false; }

            }
            return true;
        }

        // This works like the School subscription but uses the "Staff" topic and its own
        // preferences file.
        public bool Firebase_Topic_Subscription_Staff()
        {
            try
            {
                FirebaseMessaging.Instance.SubscribeToTopic("Staff");//Firebase Pub/Sub
                ISharedPreferencesEditor editor = Application.Context.GetSharedPreferences("Topic_Subscription_Staff", FileCreationMode.Private).Edit();
                editor.PutString("Topic_Subscription_Staff", "true");
                editor.Commit();
                return true;
            }
            catch { return false; }
        }
    }
}
