// Stand-in for the Android host: the phone's system part (manifest, resources, back stack, UI
// queue, broadcasts, services, dialogs, notifications, SMS and the phone's records). The phone's
// console (stubs/Phone) and the tests drive the app through Command and read it through Screen.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using Android.Content;
using Android.Telephony;
using Android.Views;
using Android.Widget;
using Android.Support.V4.View;
using ViewPagerIndicator;

namespace Android.App
{
    public static class Host
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
        static readonly Dictionary<int, string> framework = new Dictionary<int, string> {
            { Resource.String.Yes, "Да" }, { Resource.String.No, "Нет" }, { Resource.String.Ok, "OK" } };
        static readonly ConcurrentQueue<Action> queue = new ConcurrentQueue<Action>();
        static readonly List<(BroadcastReceiver Receiver, IntentFilter Filter, Context Context)> receivers = new List<(BroadcastReceiver, IntentFilter, Context)>();
        static readonly Dictionary<Type, Service> services = new Dictionary<Type, Service>();
        static Dictionary<int, (string Kind, string Name)> names;
        static Dictionary<string, XElement> values;
        static XElement manifest;
        static int uiThread, shown;

        internal static Assembly App { get; private set; }
        internal static string DataDir { get; private set; }
        public static readonly List<Activity> Stack = new List<Activity>();
        /// <summary>What the phone showed the user: toasts, SMS, calls, browser, notifications, inbox.</summary>
        internal static readonly List<string> Events = new List<string>();
        internal static readonly List<(int Id, Notification Notification)> Notifications = new List<(int, Notification)>();
        internal static AlertDialog Dialog { get; set; }
        internal static bool Signal { get; private set; } = true;
        internal static bool Background { get; private set; }
        public static Activity Top => Stack.LastOrDefault();

        /// <summary>
        /// Installs the app and launches its MainLauncher activity, as the phone does. The data folder
        /// is the app's private folder: HOME points at it so that SpecialFolder.Personal is its Documents.
        /// </summary>
        public static void Start(Assembly app, string dataDir)
        {
            Stack.ForEach(a => a.Pause());
            Stack.Clear(); Events.Clear(); Notifications.Clear(); receivers.Clear(); services.Clear(); queue.Clear();
            shown = 0; Dialog = null; Signal = true; Background = false;
            App = app;
            DataDir = Path.GetFullPath(dataDir);
            Directory.CreateDirectory(Path.Combine(DataDir, "Documents"));
            Environment.SetEnvironmentVariable("HOME", DataDir);
            uiThread = Environment.CurrentManagedThreadId;
            names = app.GetTypes().Where(t => t.DeclaringType?.Name == "Resource").SelectMany(t => t.GetFields()
                .Where(f => f.IsLiteral && f.FieldType == typeof(int)).Select(f => (Id: (int)f.GetRawConstantValue(), Kind: t.Name, f.Name)))
                .Where(r => r.Id > 0x7f000000).ToDictionary(r => r.Id, r => (r.Kind, r.Name));
            values = app.GetManifestResourceNames().Where(n => n.StartsWith("Resources/values/")).SelectMany(n => Xml(n).Elements())
                .ToDictionary(e => (string)e.Attribute("name"));
            manifest = Xml("Properties/AndroidManifest.xml");
            StartActivity(new Intent(Application.Context, app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)), null, -1);
            Run();
        }

        internal static string Package => (string)manifest.Attribute("package");
        internal static string VersionName => (string)manifest.Attribute(android + "versionName");

        #region Resources
        internal static XElement Xml(string path) => XElement.Load(App.GetManifestResourceStream(path) ?? throw new FileNotFoundException(path));
        internal static string Name(int id) => names.TryGetValue(id, out var n) ? n.Name : "";
        internal static int Id(string name) => names.FirstOrDefault(n => n.Value == ("Id", name.Substring(name.IndexOf('/') + 1))).Key;
        internal static XElement ResourceXml(int id, string folder, string ext) => Xml($"Resources/{folder}/{Name(id)}.{ext}");
        internal static byte[] Drawable(int id)
        {
            var bytes = new MemoryStream();
            App.GetManifestResourceStream($"Resources/drawable/{Name(id)}.png").CopyTo(bytes);
            return bytes.ToArray();
        }

        static string Unescape(string s) => Regex.Replace(s, @"\\(.)", m => m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value);
        internal static string GetString(int id) => framework.TryGetValue(id, out var s) ? s : Unescape(values[Name(id)].Value);
        internal static string[] GetArray(int id) => values[Name(id)].Elements().Select(e => Unescape(e.Value)).ToArray();
        /// <summary>A literal text, or the string that "@string/NAME" names.</summary>
        internal static string Text(string s) => s != null && s.StartsWith("@string/") ? Unescape(values[s.Substring(8)].Value) : s;

        internal static View Inflate(Context context, int layoutId) => Build(context, ResourceXml(layoutId, "layout", "axml"));

        static View Build(Context context, XElement e)
        {
            string cls = e.Name.LocalName.Substring(e.Name.LocalName.LastIndexOf('.') + 1);
            Type type = typeof(View).Assembly.GetTypes().Concat(App.GetTypes()).First(t => t.Name == cls && typeof(View).IsAssignableFrom(t));
            var view = (View)Activator.CreateInstance(type, context);
            string Attr(string name) => (string)e.Attribute(android + name);
            if (Attr("id") != null) view.Id = Id(Attr("id"));
            if (view is TextView text && Attr("text") != null) text.Text = Text(Attr("text"));
            view.Visibility = Attr("visibility") == "gone" ? ViewStates.Gone : Attr("visibility") == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            if (view is ListView list) list.singleChoice = Attr("choiceMode") == "singleChoice";
            foreach (var child in e.Elements())
            {
                ((ViewGroup)view).AddView(Build(context, child));
            }
            return view;
        }

        internal static void InflateMenu(int menuId, Menu menu) => menu.items.AddRange(ResourceXml(menuId, "menu", "xml").Elements()
            .Select(e => new MenuItem { ItemId = Id((string)e.Attribute(android + "id")), Title = Text((string)e.Attribute(android + "title")) }));
        #endregion

        #region UI thread
        internal static void Post(Action action) => queue.Enqueue(action);

        internal static void RunOnUiThread(Action action)
        {
            if (Environment.CurrentManagedThreadId == uiThread) action(); else Post(action);
        }

        /// <summary>Runs what is queued, and shows the top screen: pagers make their pages, spinners report their selection.</summary>
        internal static void Run()
        {
            uiThread = Environment.CurrentManagedThreadId;
            do
            {
                while (queue.TryDequeue(out var action)) action();
                if (Top != null && Top.resumed && !Background) Show(Top.root);
            } while (!queue.IsEmpty);
        }

        static void Show(View view)
        {
            if (view == null) return;
            view.OnShown();
            foreach (var child in view.Shown.ToList()) Show(child);
        }
        #endregion

        #region Activities and services
        static Type Component(Intent intent, Type kind) => intent.Component ?? App.GetTypes().FirstOrDefault(t => kind.IsAssignableFrom(t)
            && t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(intent.Action)));

        internal static void StartActivity(Intent intent, Activity caller, int requestCode) => Post(() =>
        {
            Type type = Component(intent, typeof(Activity));
            if (type == null)
            {
                // No app component takes it: the phone opens it itself.
                Record((intent.Action == Intent.ActionCall ? "calls " : "browser opens ") + intent.Data);
                return;
            }
            int existing = Stack.FindIndex(a => a.GetType() == type);
            if ((intent.Flags & ActivityFlags.ClearTop) != 0 && existing >= 0)
            {
                Stack.Skip(existing).Reverse().ToList().ForEach(Destroy);
            }
            var activity = (Activity)Activator.CreateInstance(type);
            activity.Intent = intent;
            activity.caller = caller;
            activity.requestCode = requestCode;
            activity.Title = Text(type.GetCustomAttribute<ActivityAttribute>()?.Label ?? (string)manifest.Element("application").Attribute(android + "label"));
            Stack.Add(activity);
            Background = false;
            activity.OnCreate(null);
            if (activity.IsFinishing)
            {
                Destroy(activity);
                return;
            }
            Stack.ForEach(a => { if (a != activity) a.Pause(); });
            activity.Resume();
        });

        static void Destroy(Activity activity)
        {
            activity.Pause();
            activity.destroyed = true;
            activity.OnDestroy();
            Stack.Remove(activity);
            if (Dialog?.context == activity) Dialog = null;
        }

        internal static void Finish(Activity activity)
        {
            if (activity.destroyed) return;
            bool top = activity == Top;
            Destroy(activity);
            if (top && Top != null && !Background)
            {
                if (activity.caller == Top && activity.requestCode >= 0)
                {
                    Top.OnActivityResult(activity.requestCode, activity.result, null);
                }
                Top.Resume();
            }
        }

        internal static void StartService(Intent intent)
        {
            Type type = Component(intent, typeof(Service));
            if (type != null && !services.ContainsKey(type))
            {
                services[type] = (Service)Activator.CreateInstance(type);
                services[type].OnCreate();
            }
        }
        #endregion

        #region Broadcasts, notifications, telephony
        internal static void Register(BroadcastReceiver receiver, IntentFilter filter, Context context) => receivers.Add((receiver, filter, context));
        internal static void Unregister(BroadcastReceiver receiver) => receivers.RemoveAll(r => r.Receiver == receiver);

        /// <summary>
        /// Delivers the intent to the registered receivers and the manifest's, highest priority
        /// first; an ordered one stops where a receiver aborts it, else unaborted runs last.
        /// </summary>
        internal static void Broadcast(Intent intent, bool ordered, Result code, Action unaborted) => Post(() =>
        {
            var targets = receivers.Where(r => r.Filter.Action == intent.Action).Select(r => (r.Receiver, r.Filter.Priority, r.Context))
                .Concat(App.GetTypes().Where(t => t.IsDefined(typeof(BroadcastReceiverAttribute))).SelectMany(t => t.GetCustomAttributes<IntentFilterAttribute>()
                    .Where(f => f.Actions.Contains(intent.Action)).Select(f => ((BroadcastReceiver)Activator.CreateInstance(t), f.Priority, Application.Context))))
                .OrderByDescending(r => r.Priority).ToList();
            foreach (var (receiver, _, context) in targets)
            {
                receiver.ResultCode = code;
                receiver.aborted = false;
                receiver.OnReceive(context, intent);
                if (ordered && receiver.aborted) return;
            }
            unaborted?.Invoke();
        });

        internal static void Record(string text) => Events.Add(text);

        internal static void Notify(int id, Notification notification)
        {
            Notifications.RemoveAll(n => n.Id == id);
            Notifications.Add((id, notification));
            Record($"notification: {notification.title}: {notification.text}");
        }

        internal static void SendSms(string to, string text, PendingIntent sentIntent)
        {
            Record(Signal ? $"SMS to {to}: {text}" : $"SMS to {to} not sent: no signal");
            // 4 is SmsManager's RESULT_ERROR_NO_SERVICE.
            sentIntent?.Send(Signal ? Result.Ok : (Result)4);
        }

        internal static void ReceiveSms(string from, string text)
        {
            var intent = new Intent("android.provider.Telephony.SMS_RECEIVED");
            intent.extras["pdus"] = new[] { new SmsMessage { OriginatingAddress = from, MessageBody = text } };
            Broadcast(intent, true, Result.Ok, () => Record($"inbox: SMS from {from}: {text}"));
        }
        #endregion

        #region The user
        static IEnumerable<View> Visible(View view) => view == null ? Enumerable.Empty<View>() : new[] { view }.Concat(view.Shown.SelectMany(Visible));
        static IEnumerable<View> OnScreen => Background || Top == null ? Enumerable.Empty<View>() : Visible(Top.root);
        static T Find<T>(string target, int n = 0) where T : View =>
            OnScreen.OfType<T>().Where(v => Name(v.Id) == target || (v as TextView)?.Text == target).ElementAtOrDefault(n);

        /// <summary>Carries out one command of the phone's user (see ANDROID-STANDIN.md) and runs what it queues; returns what the phone says, or null.</summary>
        public static string Command(string line)
        {
            var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string said = w.Length == 0 ? null : Do(w);
            Run();
            return said;
        }

        static string Do(string[] w)
        {
            string arg = w.ElementAtOrDefault(1) ?? "", rest = string.Join(" ", w.Skip(2));
            int N(int i) => int.TryParse(w.ElementAtOrDefault(i), out int n) ? n : 0;
            // tap's target is every word after it but a last word that is a number.
            bool counted = w.Length > 2 && int.TryParse(w[^1], out _);
            if (w[0] == "tap") arg = string.Join(" ", w.Skip(1).SkipLast(counted ? 1 : 0));
            string nothing = $"nothing named {arg} on screen";
            if (Dialog != null && new[] { "tap", "type", "pick", "row", "drag", "tab", "menu" }.Contains(w[0])) return "a dialog is open";
            switch (w[0])
            {
                case "tap":
                    var view = Find<View>(arg, counted ? N(w.Length - 1) : 0);
                    if (view == null) return nothing;
                    view.RequestFocus();
                    view.PerformClick();
                    return null;
                case "type":
                    // The focused field of that name, else the first.
                    var edit = OnScreen.OfType<EditText>().FirstOrDefault(v => v.IsFocused && Name(v.Id) == arg) ?? Find<EditText>(arg);
                    if (edit == null) return nothing;
                    edit.RequestFocus();
                    edit.Text = rest;
                    return null;
                case "pick":
                    var spinner = Find<Spinner>(arg);
                    if (spinner?.Adapter == null || N(2) >= spinner.Adapter.Count) return nothing;
                    spinner.SetSelection(N(2));
                    return null;
                case "row":
                    var list = Find<ListView>(arg);
                    return list != null && list.ClickRow(N(2)) ? null : nothing;
                case "drag":
                    list = Find<ListView>(arg);
                    if (list == null) return nothing;
                    list.OnTouchEvent(new MotionEvent(MotionEventActions.Down, N(2) * ListView.RowHeight + 1));
                    list.OnTouchEvent(new MotionEvent(MotionEventActions.Up, N(3) * ListView.RowHeight + 1));
                    return null;
                case "tab":
                    var tabs = OnScreen.OfType<TabPageIndicator>().FirstOrDefault();
                    if (tabs == null || N(1) >= tabs.Count) return "no such tab on screen";
                    tabs.Select(N(1));
                    return null;
                case "menu":
                    if (Top == null || Background) return nothing;
                    if (Top.menu == null)
                    {
                        Top.menu = new Menu();
                        Top.OnCreateOptionsMenu(Top.menu);
                    }
                    string title = string.Join(" ", w.Skip(1));
                    var item = Top.menu.items.FirstOrDefault(i => Name(i.ItemId) == title || i.Title == title);
                    if (item == null) return $"no menu item {title}";
                    Top.OnOptionsItemSelected(item);
                    return null;
                case "yes":
                case "no":
                case "ok":
                    if (Dialog == null) return "no dialog is open";
                    return Dialog.Press(w[0] != "no") ? null : "the dialog has no such button";
                case "back":
                    if (Dialog != null)
                    {
                        if (Dialog.cancelable) Dialog = null;
                    }
                    else if (!Background && Top != null)
                    {
                        Top.OnBackPressed();
                    }
                    return null;
                case "home":
                    Top?.Pause();
                    Background = true;
                    return null;
                case "notification":
                    if (Notifications.Count == 0) return "no notification";
                    var (id, notification) = Notifications.Last();
                    if ((notification.Flags & NotificationFlags.AutoCancel) != 0) Notifications.RemoveAt(Notifications.Count - 1);
                    notification.contentIntent?.Send(Result.Ok);
                    return null;
                case "sms":
                    ReceiveSms(arg, rest);
                    return null;
                case "signal":
                    Signal = arg != "off";
                    return null;
                case "wait":
                    var until = DateTime.Now.AddSeconds(double.TryParse(arg, out double s) ? s : 0);
                    while (DateTime.Now < until)
                    {
                        Run();
                        Thread.Sleep(50);
                    }
                    return null;
                default:
                    return $"unknown command {w[0]}";
            }
        }

        /// <summary>The top screen's title and visible views, the open dialog, and what is new from the phone.</summary>
        public static string Screen()
        {
            var sb = new StringBuilder();
            if (Background || Top == null)
            {
                sb.AppendLine("[home screen]");
            }
            else
            {
                sb.AppendLine("== " + Top.Title);
                Print(sb, Top.root, 1);
            }
            if (Dialog != null) sb.AppendLine(Dialog.ToString());
            foreach (var e in Events.Skip(shown)) sb.AppendLine("* " + e);
            shown = Events.Count;
            return sb.ToString();
        }

        static void Print(StringBuilder sb, View view, int depth)
        {
            if (view == null) return;
            sb.Append(' ', depth * 2).AppendLine(string.Join(" ", new[] { Name(view.Id), view.GetType().Name, view.Describe() }.Where(s => s != "")));
            foreach (var child in view.Shown) Print(sb, child, depth + 1);
        }
        #endregion
    }
}
