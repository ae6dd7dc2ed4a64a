// Stand-in for the Android device itself: one phone in memory with this one app. It launches
// activities, prints what the screen shows, and takes the person's taps, typing and back key.
// Tests and the example use it to play the device's part.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Android
{
    public static class Phone
    {
        static readonly Stopwatch Clock = Stopwatch.StartNew();
        static readonly List<string> printed = new List<string>();
        static readonly Dictionary<int, Notification> notifications = new Dictionary<int, Notification>();
        static long lastChange;
        static int requests;

        // How long the screen must be still before WaitStill returns.
        public static TimeSpan Quiet { get; set; } = TimeSpan.FromSeconds(1);

        static Phone()
        {
            DiagnosticListener.AllListeners.Subscribe(new Observer<DiagnosticListener>(listener =>
            {
                if (listener.Name == "HttpHandlerDiagnosticListener")
                    listener.Subscribe(new Observer<KeyValuePair<string, object>>(e =>
                    {
                        if (e.Key == "System.Net.Http.HttpRequestOut.Start") Interlocked.Increment(ref requests);
                        else if (e.Key == "System.Net.Http.HttpRequestOut.Stop") Interlocked.Decrement(ref requests);
                        else return;
                        Interlocked.Exchange(ref lastChange, Clock.ElapsedMilliseconds);
                    }));
            }));
        }

        // Everything printed so far: screens, alerts and notifications, as they came.
        public static IReadOnlyList<string> Printed
        {
            get { lock (printed) return printed.ToArray(); }
        }

        public static string Screen => Printed.LastOrDefault(text => text.StartsWith("=== "));

        public static IReadOnlyDictionary<int, Notification> Notifications
        {
            get { lock (notifications) return new Dictionary<int, Notification>(notifications); }
        }

        public static IReadOnlyDictionary<string, NotificationChannel> Channels
        {
            get { lock (NotificationManager.Channels) return new Dictionary<string, NotificationChannel>(NotificationManager.Channels); }
        }

        public static T Launch<T>() where T : Android.App.Activity, new()
        {
            var activity = new T();
            activity.Launch(new Intent(Android.App.Application.Context, typeof(T)));
            return activity;
        }

        // Taps the button with this text on the shown page, else in the menu.
        public static bool Tap(string text)
        {
            var button = Renderer.Visible<Button>(Renderer.Top).Concat(Renderer.Menu).FirstOrDefault(b => b.Text == text);
            if (button == null)
            {
                Print("no button: " + text);
                return false;
            }
            button.SendClicked();
            return true;
        }

        // Types into the shown page's field with this number, counted from 1.
        public static bool Type(int field, string text)
        {
            var input = Renderer.Visible<InputView>(Renderer.Top).ElementAtOrDefault(field - 1);
            if (input == null)
            {
                Print("no field: " + field);
                return false;
            }
            input.Text = text;
            return true;
        }

        // Goes back one page in the navigation the shown page is in.
        public static bool Back()
        {
            var navigation = Renderer.Shown.OfType<NavigationPage>().LastOrDefault(page => page.Navigation.NavigationStack.Count > 1);
            navigation?.PopAsync();
            return navigation != null;
        }

        // Waits until the screen has been still for Quiet, with no web request under way and no work
        // waiting for a thread, at most 20 s.
        public static void WaitStill()
        {
            var start = Clock.ElapsedMilliseconds;
            while (Clock.ElapsedMilliseconds < start + 20000)
            {
                if (ThreadPool.PendingWorkItemCount == 0 && Volatile.Read(ref requests) <= 0 && Clock.ElapsedMilliseconds - Math.Max(start, Interlocked.Read(ref lastChange)) >= Quiet.TotalMilliseconds)
                    return;
                Thread.Sleep(20);
            }
        }

        // A new device: nothing kept, nothing subscribed, nothing shown.
        public static void Reset()
        {
            Renderer.Unload();
            Context.ForgetPreferences();
            Xamarin.Forms.Forms.PropertiesStore.Forget();
            Firebase.Iid.FirebaseInstanceId.Instance.Forget();
            lock (Firebase.Messaging.FirebaseMessaging.Instance.Subscriptions) Firebase.Messaging.FirebaseMessaging.Instance.Subscriptions.Clear();
            lock (NotificationManager.Channels) NotificationManager.Channels.Clear();
            lock (notifications) notifications.Clear();
            lock (printed) printed.Clear();
        }

        internal static void Print(string text)
        {
            lock (printed)
            {
                printed.Add(text);
                Console.WriteLine(text);
            }
            Interlocked.Exchange(ref lastChange, Clock.ElapsedMilliseconds);
        }

        internal static void Notify(int id, Notification notification)
        {
            lock (notifications) notifications[id] = notification;
            Print("notification " + id + ": " + notification.Title + " - " + notification.Text);
        }

        // Starts each of the app's services registered for this action and hands it the call.
        internal static void StartServices<T>(string action, Action<T> call) where T : Service
        {
            foreach (var type in AppDomain.CurrentDomain.GetAssemblies().Where(assembly => !assembly.IsDynamic).SelectMany(TypesOf))
                if (typeof(T).IsAssignableFrom(type) && !type.IsAbstract && type.GetCustomAttribute<ServiceAttribute>() != null
                    && type.GetCustomAttributes<IntentFilterAttribute>().Any(filter => filter.Actions.Contains(action)))
                    call((T)Activator.CreateInstance(type));
        }

        static IEnumerable<Type> TypesOf(Assembly assembly)
        {
            try { return assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(type => type != null); }
        }

        sealed class Observer<T> : IObserver<T>
        {
            readonly Action<T> next;
            public Observer(Action<T> next) { this.next = next; }
            public void OnNext(T value) => next(value);
            public void OnError(Exception error) { }
            public void OnCompleted() { }
        }
    }
}
