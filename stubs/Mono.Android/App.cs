// Stand-in for the Android host (Mono.Android): Android.App, Android.Content and the small
// namespaces that the app calls, with only the members that it calls.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Telephony;
using Android.Views;
using Android.Views.InputMethods;

namespace Android
{
    public static class Resource
    {
        public static class String
        {
            public const int No = 0x01040009, Ok = 0x0104000a, Yes = 0x01040013;
        }

        public static class Layout
        {
            public const int SimpleSpinnerItem = 0x01090008, SimpleSpinnerDropDownItem = 0x01090009;
        }
    }
}

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1 }

    [Flags]
    public enum PendingIntentFlags { UpdateCurrent = 0x8000000, CancelCurrent = 0x10000000 }

    [Flags]
    public enum NotificationFlags { AutoCancel = 16 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Theme { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public int Priority { get; set; }
    }

    public class Application : Context
    {
        public static Context Context { get; } = new Application();
    }

    public class Activity : Context
    {
        internal View root, focus;
        internal bool resumed, destroyed;
        internal Activity caller;
        internal int requestCode;
        internal Result result = Result.Canceled;
        internal Menu menu;

        public Intent Intent { get; set; }
        public string Title { get; set; }
        public bool IsFinishing { get; private set; }
        public MenuInflater MenuInflater => new MenuInflater();
        public LayoutInflater LayoutInflater => new LayoutInflater(this);

        protected internal virtual void OnCreate(Bundle savedInstanceState) { }
        protected internal virtual void OnResume() { }
        protected internal virtual void OnPause() { }
        protected internal virtual void OnDestroy() { }
        protected virtual void OnSaveInstanceState(Bundle outState) { }
        protected internal virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual void OnBackPressed() => Finish();

        internal void Resume()
        {
            if (resumed || destroyed) return;
            resumed = true;
            OnResume();
        }

        internal void Pause()
        {
            if (!resumed) return;
            resumed = false;
            OnPause();
        }

        public void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            Host.Post(() => Host.Finish(this));
        }

        public void SetContentView(int layoutResID) => root = Host.Inflate(this, layoutResID);
        public T FindViewById<T>(int id) where T : View => root?.FindViewById<T>(id);
        public void StartActivityForResult(Intent intent, int requestCode) => Host.StartActivity(intent, this, requestCode);
        public void SetResult(Result resultCode) => result = resultCode;
        public void RunOnUiThread(Action action) => Host.RunOnUiThread(action);
        public void OverridePendingTransition(int enterAnim, int exitAnim) { }
    }

    public abstract class Service : Context
    {
        public virtual void OnCreate() { }
        public abstract IBinder OnBind(Intent intent);
    }

    public class AlertDialog : Java.Lang.Object
    {
        internal Context context;
        internal bool cancelable;
        string title, message;
        (string Text, EventHandler<DialogClickEventArgs> Handler)? positive, negative;

        /// <summary>Closes the dialog, then runs the button's handler; false when it has no such button.</summary>
        internal bool Press(bool positiveButton)
        {
            var button = positiveButton ? positive : negative;
            if (button == null) return false;
            Host.Dialog = null;
            button.Value.Handler?.Invoke(this, new DialogClickEventArgs(positiveButton ? -1 : -2));
            return true;
        }

        public override string ToString() => $"[dialog] {title}\n  {message}\n  " + string.Join(" ", new[] { positive, negative }.Where(b => b != null).Select(b => $"[{b.Value.Text}]"));

        public class Builder
        {
            readonly AlertDialog dialog = new AlertDialog();

            public Builder(Context context) { dialog.context = context; }
            public Builder SetTitle(string title) { dialog.title = title; return this; }
            public Builder SetTitle(int titleId) => SetTitle(Host.GetString(titleId));
            public Builder SetMessage(string message) { dialog.message = message; return this; }
            public Builder SetCancelable(bool cancelable) { dialog.cancelable = cancelable; return this; }
            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) { dialog.positive = (Host.GetString(textId), handler); return this; }
            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) { dialog.negative = (Host.GetString(textId), handler); return this; }

            public AlertDialog Show()
            {
                Host.Dialog = dialog;
                return dialog;
            }
        }
    }

    public class Notification : Java.Lang.Object
    {
        internal string title, text;
        internal PendingIntent contentIntent;

        public Notification(int icon, string tickerText) { }
        public NotificationFlags Flags { get; set; }

        public void SetLatestEventInfo(Context context, string contentTitle, string contentText, PendingIntent contentIntent)
        {
            title = contentTitle;
            text = contentText;
            this.contentIntent = contentIntent;
        }
    }

    public class NotificationManager : Java.Lang.Object
    {
        public void Notify(int id, Notification notification) => Host.Notify(id, notification);
    }

    /// <summary>An intent to be sent later: a broadcast, or the start of an activity.</summary>
    public sealed class PendingIntent : Java.Lang.Object
    {
        Intent intent;
        bool activity;

        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent { intent = intent };
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent { intent = intent, activity = true };

        internal void Send(Result code)
        {
            if (activity) Host.StartActivity(intent, null, -1); else Host.Broadcast(intent, false, code, null);
        }
    }
}

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags { NoAnimation = 0x10000, ReorderToFront = 0x20000, ClearTop = 0x4000000, NewTask = 0x10000000 }

    public enum FileCreationMode { Private = 0 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute { }

    public abstract class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method", NotificationService = "notification";

        public Resources Resources { get; } = new Resources();
        public PackageManager PackageManager { get; } = new PackageManager();
        public string PackageName => Host.Package;
        public string GetString(int resId) => Host.GetString(resId);
        public string GetText(int resId) => Host.GetString(resId);

        public Java.Lang.Object GetSystemService(string name) => name == NotificationService ? new NotificationManager() : (Java.Lang.Object)new InputMethodManager();
        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => new SharedPreferences(Path.Combine(Host.DataDir, name + ".prefs"));

        public Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            Host.Register(receiver, filter, this);
            return null;
        }

        public void UnregisterReceiver(BroadcastReceiver receiver) => Host.Unregister(receiver);
        public void SendOrderedBroadcast(Intent intent, string receiverPermission) => Host.Broadcast(intent, true, Result.Ok, null);
        public void StartService(Intent service) => Host.StartService(service);
        public void StartActivity(Intent intent) => Host.StartActivity(intent, this as Activity, -1);
        public void StartActivity(Type type) => StartActivity(new Intent(this, type));
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionCall = "android.intent.action.CALL", ActionView = "android.intent.action.VIEW";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        internal readonly Dictionary<string, object> extras = new Dictionary<string, object>();
        internal Type Component;

        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context packageContext, Type type) { Component = type; }

        public string Action { get; }
        public Android.Net.Uri Data { get; }
        public ActivityFlags Flags { get; private set; }

        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddCategory(string category) => this;
        public Intent PutExtra(string name, int value) { extras[name] = value; return this; }
        public Intent PutExtra(string name, bool value) { extras[name] = value; return this; }
        public Intent PutExtra(string name, string value) { extras[name] = value; return this; }
        public int GetIntExtra(string name, int defaultValue) => extras.TryGetValue(name, out var v) ? (int)v : defaultValue;
        public bool GetBooleanExtra(string name, bool defaultValue) => extras.TryGetValue(name, out var v) ? (bool)v : defaultValue;
        public string GetStringExtra(string name) => extras.TryGetValue(name, out var v) ? (string)v : null;
    }

    public class IntentFilter : Java.Lang.Object
    {
        public IntentFilter(string action) { Action = action; }
        internal string Action { get; }
        public int Priority { get; set; }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        internal bool aborted;
        public Result ResultCode { get; set; }
        public abstract void OnReceive(Context context, Intent intent);
        public void InvokeAbortBroadcast() => aborted = true;
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public interface ISharedPreferences
    {
        int GetInt(string key, int defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutInt(string key, int value);
        bool Commit();
    }

    /// <summary>Preferences kept as key=value lines in a file of the app's data folder.</summary>
    class SharedPreferences : ISharedPreferences, ISharedPreferencesEditor
    {
        readonly string path;
        readonly Dictionary<string, int> values;

        public SharedPreferences(string path)
        {
            this.path = path;
            values = File.Exists(path) ? File.ReadLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
        }

        public int GetInt(string key, int defValue) => values.TryGetValue(key, out int v) ? v : defValue;
        public ISharedPreferencesEditor Edit() => this;
        public ISharedPreferencesEditor PutInt(string key, int value) { values[key] = value; return this; }

        public bool Commit()
        {
            File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
            return true;
        }
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Portrait = 1 }

    public class PackageInfo : Java.Lang.Object
    {
        public string VersionName { get; internal set; }
    }

    public class PackageManager : Java.Lang.Object
    {
        public PackageInfo GetPackageInfo(string packageName, int flags) => new PackageInfo { VersionName = Host.VersionName };
    }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object { }
}

namespace Android.OS
{
    public interface IBinder { }

    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public void PutInt(string key, int value) => ints[key] = value;
        public int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int v) ? v : defaultValue;
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string uri;
        Uri(string uri) { this.uri = uri; }
        public static Uri Parse(string uriString) => new Uri(uriString);
        public static string Encode(string s) => System.Uri.EscapeDataString(s);
        public override string ToString() => uri;
    }
}

namespace Android.Telephony
{
    public class SmsManager : Java.Lang.Object
    {
        public static SmsManager Default { get; } = new SmsManager();

        public void SendTextMessage(string destinationAddress, string scAddress, string text, PendingIntent sentIntent, PendingIntent deliveryIntent) =>
            Host.SendSms(destinationAddress, text, sentIntent);
    }

    public class SmsMessage : Java.Lang.Object
    {
        public string OriginatingAddress { get; internal set; }
        public string MessageBody { get; internal set; }
    }
}

namespace Android.Provider
{
    public static class Telephony
    {
        public static class Sms
        {
            public static class Intents
            {
                public static SmsMessage[] GetMessagesFromIntent(Intent intent) => (SmsMessage[])intent.extras["pdus"];
            }
        }
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        readonly uint argb;
        Color(uint argb) { this.argb = argb; }
        public static Color DarkBlue => new Color(0xFF00008B);
        public static Color DarkGreen => new Color(0xFF006400);
        public static Color DarkRed => new Color(0xFF8B0000);
    }

    public class Bitmap : Java.Lang.Object
    {
        internal string name;
        public int Width { get; internal set; }
        public int Height { get; internal set; }
        public override string ToString() => name ?? $"{Width}x{Height}";
    }

    public static class BitmapFactory
    {
        static readonly byte[] png = { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 };

        public static Bitmap DecodeResource(Resources res, int id)
        {
            var bytes = Host.Drawable(id);
            var bitmap = DecodeByteArray(bytes, 0, bytes.Length);
            bitmap.name = Host.Name(id);
            return bitmap;
        }

        /// <summary>Decodes a PNG's size from its header; null when the bytes are no PNG, as Android answers.</summary>
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            if (length < 24 || !data.AsSpan(offset, 8).SequenceEqual(png)) return null;
            return new Bitmap { Width = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(offset + 16)), Height = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(offset + 20)) };
        }
    }
}

namespace Android.Text
{
    public enum InputTypes { ClassText = 1, ClassPhone = 3 }

    public class TextChangedEventArgs : EventArgs { }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }
}

namespace Java.Lang
{
    public class Object
    {
        object value;
        public static implicit operator Object(int value) => new Object { value = value };
        public static explicit operator int(Object value) => (int)value.value;
    }

    public class Class : Object
    {
        internal Type Type { get; private set; }
        public static Class FromType(Type type) => new Class { Type = type };
    }
}

// Namespaces that the app imports and does not use.
namespace Android.Util { public static class Log { } }
namespace Android.Graphics.Drawables { public abstract class Drawable { } }
namespace Java.IO { public interface ISerializable { } }
namespace Android.Hardware { public class Camera { } }
