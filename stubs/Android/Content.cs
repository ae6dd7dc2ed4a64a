// Stand-in for Android's Android.Content and Android.Content.PM: contexts, the device's
// SharedPreferences (kept in memory, shared by every Context), intents and configuration flags.
using System;
using System.Collections.Generic;

namespace Android.Content
{
    public enum FileCreationMode { Private = 0 }

    [Flags]
    public enum ActivityFlags { ClearTop = 0x4000000 }

    public interface ISharedPreferences
    {
        string GetString(string key, string defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        bool Commit();
    }

    public abstract class Context
    {
        public const string NotificationService = "notification";

        static readonly Dictionary<string, SharedPreferences> Stores = new Dictionary<string, SharedPreferences>();

        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            lock (Stores)
            {
                if (!Stores.TryGetValue(name, out var store))
                    Stores[name] = store = new SharedPreferences();
                return store;
            }
        }

        /// <summary>
        /// Each call makes a new NotificationManager and any other service name gives null, where
        /// Android returns the system's services.
        /// </summary>
        public object GetSystemService(string name) => name == NotificationService ? new Android.App.NotificationManager() : null;

        internal static void ForgetPreferences()
        {
            lock (Stores) Stores.Clear();
        }

        class SharedPreferences : ISharedPreferences
        {
            readonly Dictionary<string, string> values = new Dictionary<string, string>();

            public string GetString(string key, string defValue)
            {
                lock (values) return values.TryGetValue(key, out var value) ? value : defValue;
            }

            public ISharedPreferencesEditor Edit() => new Editor(this);

            class Editor : ISharedPreferencesEditor
            {
                readonly SharedPreferences store;
                readonly Dictionary<string, string> pending = new Dictionary<string, string>();

                public Editor(SharedPreferences store) { this.store = store; }

                public ISharedPreferencesEditor PutString(string key, string value)
                {
                    pending[key] = value;
                    return this;
                }

                // A null value removes the key, as on Android.
                public bool Commit()
                {
                    lock (store.values)
                        foreach (var change in pending)
                            if (change.Value == null) store.values.Remove(change.Key);
                            else store.values[change.Key] = change.Value;
                    // Always reports true here; Android's Commit returns false when writing to
                    // storage fails.
                    return true;
                }
            }
        }
    }

    public class Intent
    {
        /// <summary>
        /// The package context is ignored; only the activity type is kept, as Component.
        /// </summary>
        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        public Type Component { get; }
        public ActivityFlags Flags { get; private set; }
        public Android.OS.Bundle Extras { get; set; }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public string GetStringExtra(string name) => Extras?.GetString(name);
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges { Orientation = 0x80, ScreenSize = 0x400 }
}
