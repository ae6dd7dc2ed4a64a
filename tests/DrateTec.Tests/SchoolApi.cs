/*
 * Runs School_API.dll once for the whole test run and gives the test classes a common base for
 * driving the app. SchoolApi picks a free loopback port, writes the data file the process is
 * pointed at, and waits until the port accepts connections. AppCollection shares that one instance
 * with every class in the App collection. AppTest is built for every test: it restores the default
 * data, resets the device and routes HttpClient's default proxy to the process. Its helpers then
 * launch the app, tap and type, waiting for the screen to settle.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using Android;
using DrateTec.Droid;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DrateTec.Tests
{
    // Runs the School API stand-in on a free loopback port, with a data file of the tests' own.
    public sealed class SchoolApi : IDisposable
    {
        /// <summary>
        /// Read once from the test output folder. Every AppTest constructor writes it back, so a
        /// test that edits the data cannot carry the change into the next test.
        /// </summary>
        public static readonly string DefaultData = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "School_Data.json"));

        readonly Process process;
        readonly string dataFile = Path.GetTempFileName();

        public SchoolApi()
        {
            Data(DefaultData);
            // Port 0 lets the system choose a free port. The listener is stopped again at once so
            // the process can bind that port itself.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Address = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            process = Process.Start(new ProcessStartInfo("dotnet", "School_API.dll --urls " + Address + " --data " + dataFile)
            {
                WorkingDirectory = AppContext.BaseDirectory,
                RedirectStandardOutput = true,
            });
            // The redirected output is drained and dropped so the process does not stall while
            // writing to it.
            process.OutputDataReceived += (sender, e) => { };
            process.BeginOutputReadLine();
            // Retries every 100 ms until a TCP connection succeeds. Once tries reaches 300, the
            // filter no longer catches the SocketException, so it escapes and creating the fixture
            // fails.
            for (var tries = 0; ; tries++)
                try
                {
                    using var client = new TcpClient("127.0.0.1", new Uri(Address).Port);
                    break;
                }
                catch (SocketException) when (tries < 300) { Thread.Sleep(100); }
        }

        public string Address { get; }

        /// <summary>
        /// Overwrites the file whose path was passed to the process with --data at start.
        /// </summary>
        public void Data(string json) => File.WriteAllText(dataFile, json);

        public void Dispose()
        {
            process.Kill();
            File.Delete(dataFile);
        }
    }

    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<SchoolApi> { }

    // Each test starts on a new device, the app's web addresses reaching the API stand-in through the proxy.
    [Collection("App")]
    public abstract class AppTest
    {
        protected readonly SchoolApi Api;

        protected AppTest(SchoolApi api)
        {
            Api = api;
            api.Data(SchoolApi.DefaultData);
            Phone.Reset();
            Phone.Quiet = TimeSpan.FromMilliseconds(500);
            HttpClient.DefaultProxy = new WebProxy(api.Address);
        }

        /// <summary>
        /// Sends every request through port 1 on loopback, so every API call fails to connect.
        /// </summary>
        protected static void ApiDown() => HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:1");

        // Only the API calls whose path holds this name cannot connect.
        protected void ApiDownFor(string call) => HttpClient.DefaultProxy = new CallProxy(call, Api.Address);

        sealed class CallProxy : IWebProxy
        {
            readonly string call, address;
            public CallProxy(string call, string address) { this.call = call; this.address = address; }
            public ICredentials Credentials { get; set; }
            /// <summary>
            /// Decided per request: a path containing the call name goes to port 1, and any other
            /// path goes to the API process.
            /// </summary>
            public Uri GetProxy(Uri destination) => new Uri(destination.AbsolutePath.Contains(call) ? "http://127.0.0.1:1" : address);
            public bool IsBypassed(Uri host) => false;
        }

        protected static void Launch()
        {
            Phone.Launch<MainActivity>();
            Phone.WaitStill();
        }

        protected static void Tap(string text)
        {
            Assert.True(Phone.Tap(text), "no button " + text);
            Phone.WaitStill();
        }

        protected static void Type(int field, string text) => Assert.True(Phone.Type(field, text));

        protected static string LastAlert() => Phone.Printed.LastOrDefault(text => text.StartsWith("alert: "));

        /// <summary>
        /// Each value is stored in a preferences file named after its own key, so the same name is
        /// used twice. A value that is absent reads as null.
        /// </summary>
        protected static string Preference(string file) => Android.App.Application.Context.GetSharedPreferences(file, Android.Content.FileCreationMode.Private).GetString(file, null);

        /// <summary>
        /// Goes through the current default proxy, so after ApiDown or ApiDownFor the call fails
        /// just as the app's calls do.
        /// </summary>
        protected static string Ask(string call) => new HttpClient().GetStringAsync("http://school-api.example/SchoolAppAPI/api/" + call).Result;

        protected const string PublicMenu = "menu: School Notice | Log In | Teachers Log In | Homework / Lesson Planning | Exam Time Table | Principal's Desk | Events | Contact Us";

        /// <summary>
        /// Launches the app first, so a test needs no earlier call. Fields 1 and 2 take the mobile
        /// number and the password.
        /// </summary>
        protected static void LogIn(string menuButton, string mobile, string password)
        {
            Launch();
            Tap(menuButton);
            Type(1, mobile);
            Type(2, password);
            Tap("Log In");
        }
    }
}
