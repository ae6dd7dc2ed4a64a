// Stand-in for Xamarin.Forms' Android renderer: Forms.Init and FormsAppCompatActivity. Instead of
// drawing, it follows the shown page (Application.MainPage, a MasterDetailPage's Detail, a
// NavigationPage's pushes and pops), sends Appearing and Disappearing, and prints the screen as text
// through the in-memory device (Android.Phone). Alerts are printed and answered as dismissed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        static readonly object AlertSubscriber = new object();

        /// <summary>
        /// Both arguments are ignored. Unlike the real Init, this only registers these services,
        /// and the Unsubscribe first keeps repeated Init calls from answering each alert twice.
        /// </summary>
        public static void Init(global::Android.Content.Context activity, global::Android.OS.Bundle bundle)
        {
            Device.PlatformServices = new PlatformServices();
            Device.Info = new PhoneInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            DependencyService.Register<IDeserializer, PropertiesStore>();
            MessagingCenter.Unsubscribe<Page, AlertArguments>(AlertSubscriber, "Xamarin.SendAlert");
            MessagingCenter.Subscribe<Page, AlertArguments>(AlertSubscriber, "Xamarin.SendAlert", (page, alert) =>
            {
                global::Android.Phone.Print("alert: " + alert.Title + " - " + alert.Message + " [" + alert.Cancel + "]");
                alert.SetResult(false);
            });
        }

        // Main-thread work runs at once.
        class PlatformServices : IPlatformServices
        {
            public bool IsInvokeRequired => false;
            public OSAppTheme RequestedTheme => OSAppTheme.Light;
            public string RuntimePlatform => "Android";

            public void BeginInvokeOnMainThread(Action action) => action();
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
            public string GetHash(string input) => GetMD5Hash(input);
            public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));
            /// <summary>
            /// Every name gives Color.Default, and GetNativeSize measures every view as zero,
            /// whereas the real renderer looks up platform colours and measures native views.
            /// </summary>
            public Color GetNamedColor(string name) => Color.Default;
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(Size.Zero);
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => new System.Net.Http.HttpClient().GetStreamAsync(uri, cancellationToken);

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                switch (size)
                {
                    case NamedSize.Micro: return 10;
                    case NamedSize.Small: return 12;
                    case NamedSize.Medium: return 16;
                    case NamedSize.Large: return 20;
                    default: return 14;
                }
            }

            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                // The callback runs on a thread-pool thread after each delay, not on the main
                // thread as in Xamarin.Forms, and stops once it returns false.
                Task.Run(async () => { do await Task.Delay(interval); while (callback()); });
            }

            public Ticker CreateTicker() => throw new NotSupportedException("The stand-in renderer does not animate.");
            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException("The stand-in device keeps Application.Properties in memory.");
            public void OpenUriAction(Uri uri) => global::Android.Phone.Print("opens " + uri);
            public void QuitApplication() => global::Android.Phone.Print("the app quits");
        }

        class PhoneInfo : DeviceInfo
        {
            public override Size PixelScreenSize => new Size(1080, 1920);
            public override Size ScaledScreenSize => new Size(360, 640);
            public override double ScalingFactor => 3;
        }

        class SystemResources : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        // Application.Properties, kept in the device's memory across launches of the app.
        internal class PropertiesStore : IDeserializer
        {
            static readonly Dictionary<string, object> Kept = new Dictionary<string, object>();

            public Task<IDictionary<string, object>> DeserializePropertiesAsync()
            {
                lock (Kept) return Task.FromResult<IDictionary<string, object>>(new Dictionary<string, object>(Kept));
            }

            public Task SerializePropertiesAsync(IDictionary<string, object> properties)
            {
                lock (Kept)
                {
                    Kept.Clear();
                    foreach (var property in properties.ToArray())
                        Kept[property.Key] = property.Value;
                }
                return Task.CompletedTask;
            }

            internal static void Forget()
            {
                lock (Kept) Kept.Clear();
            }
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        /// <summary>
        /// These are stored but never read here; the real activity inflates these layouts for the
        /// tabs and the toolbar.
        /// </summary>
        public static int TabLayoutResource { get; set; }
        public static int ToolbarResource { get; set; }

        /// <summary>
        /// Instead of creating native views, this hands the application to Renderer, which starts
        /// it and follows its pages.
        /// </summary>
        protected void LoadApplication(Application application) => Renderer.Load(application);
    }

    public static class Renderer
    {
        static readonly object Gate = new object();
        static readonly HashSet<Page> Hooked = new HashSet<Page>();
        static Application app;
        static List<Page> shown = new List<Page>();

        internal static void Load(Application application)
        {
            lock (Gate)
            {
                app = application;
                shown = new List<Page>();
            }
            application.PropertyChanged += (sender, e) => { if (e.PropertyName == "MainPage" && sender == app) Refresh(); };
            application.SendStart();
            Refresh();
        }

        internal static void Unload()
        {
            lock (Gate)
            {
                app = null;
                shown = new List<Page>();
            }
        }

        // The shown pages: the main page, then each container's current page down to the one on top.
        public static IReadOnlyList<Page> Shown
        {
            get { lock (Gate) return shown.ToArray(); }
        }

        public static Page Top => Shown.LastOrDefault();

        // The visible buttons of the MasterDetailPage's menu, if one is shown.
        public static IEnumerable<Button> Menu => Shown.OfType<FlyoutPage>().SelectMany(page => Visible<Button>(page.Flyout));

        public static IEnumerable<T> Visible<T>(Element root) where T : Element
        {
            if (root == null || root is VisualElement element && !element.IsVisible)
                yield break;
            if (root is T match)
                yield return match;
            foreach (var child in ((IElementController)root).LogicalChildren.ToArray())
                if (!(child is Page))
                    foreach (var found in Visible<T>(child))
                        yield return found;
        }

        static void Refresh()
        {
            lock (Gate)
            {
                var chain = new List<Page>();
                for (var page = app?.MainPage; page != null; page = (page as NavigationPage)?.CurrentPage ?? (page as FlyoutPage)?.Detail)
                    chain.Add(page);
                var old = shown;
                shown = chain;
                foreach (var page in old.Where(page => !chain.Contains(page)).Reverse())
                    page.SendDisappearing();
                foreach (var page in chain.Where(page => !old.Contains(page)))
                {
                    Hook(page);
                    page.IsPlatformEnabled = true;
                    page.SendAppearing();
                }
                if (chain.Count > 0 && !chain.SequenceEqual(old))
                    global::Android.Phone.Print(Draw(chain));
            }
        }

        static void Hook(Page page)
        {
            if (!Hooked.Add(page))
                return;
            if (page is NavigationPage navigation)
            {
                navigation.Pushed += (sender, e) => Refresh();
                navigation.Popped += (sender, e) => Refresh();
                navigation.PoppedToRoot += (sender, e) => Refresh();
            }
            if (page is FlyoutPage flyout)
                flyout.PropertyChanged += (sender, e) => { if (e.PropertyName == "Detail") Refresh(); };
        }

        // The screen as text: the top page's title, then its visible labels, numbered fields, buttons
        // and web addresses, then the visible menu buttons.
        static string Draw(List<Page> chain)
        {
            var top = chain[chain.Count - 1];
            var screen = new StringBuilder("=== " + top.Title + " ===\n");
            int field = 0;
            foreach (var element in Visible<Element>(top))
            {
                if (element is Label label && !string.IsNullOrEmpty(label.Text))
                    screen.Append(label.Text).Append('\n');
                else if (element is InputView input)
                    screen.Append("field ").Append(++field).Append(": ").Append(element is Entry entry && entry.IsPassword ? new string('*', input.Text?.Length ?? 0) : input.Text).Append('\n');
                else if (element is Button button)
                    screen.Append("button: ").Append(button.Text).Append('\n');
                else if (element is WebView web)
                    screen.Append("web: ").Append((web.Source as UrlWebViewSource)?.Url).Append('\n');
            }
            var menu = Menu.Select(button => button.Text).ToArray();
            if (menu.Length > 0)
                screen.Append("menu: ").Append(string.Join(" | ", menu)).Append('\n');
            return screen.ToString().TrimEnd('\n');
        }
    }
}
