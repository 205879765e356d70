// Stand-in for the Android host (Mono.Android, Android.Support.V4, ViewPagerIndicator): the views,
// widgets, fragments and pagers that the app calls. No measure or layout pass is run; Host.Run
// shows the top screen, which is when pagers make their pages and spinners report their selection.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Database;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Text;
using Android.Views;
using Android.Widget;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    [Flags]
    public enum GravityFlags { Top = 48, Bottom = 80 }

    public enum MeasureSpecMode { Unspecified = 0, Exactly = 0x40000000, AtMost = unchecked((int)0x80000000) }

    public enum MotionEventActions { Down = 0, Up = 1 }

    public class MotionEvent : Java.Lang.Object
    {
        readonly float y;
        internal MotionEvent(MotionEventActions action, float y) { Action = action; this.y = y; }
        public MotionEventActions Action { get; }
        /// <summary>
        /// Always 0 in this stub; Android gives the x coordinate of the touch.
        /// </summary>
        public float GetX() => 0;
        public float GetY() => y;
    }

    public class View : Java.Lang.Object
    {
        public View(Context context) { Context = context; }

        public Context Context { get; }
        public int Id { get; set; }
        public ViewStates Visibility { get; set; }
        public Java.Lang.Object Tag { get; set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        /// <summary>
        /// Null in this stub even while the view is shown; Android gives the window's token once
        /// the view is attached.
        /// </summary>
        public Android.OS.IBinder WindowToken => null;
        public event EventHandler Click;
        public event EventHandler<FocusChangeEventArgs> FocusChange;

        internal virtual IEnumerable<View> Children => Enumerable.Empty<View>();
        /// <summary>The children that show on screen.</summary>
        internal virtual IEnumerable<View> Shown => Children.Where(c => c.Visibility == ViewStates.Visible);
        internal virtual string Describe() => "";
        internal virtual void OnShown() { }
        internal virtual void OnClick() { }

        public T FindViewById<T>(int id) where T : View => (T)Find(id);
        View Find(int id) => Id == id ? this : Children.Select(c => c.Find(id)).FirstOrDefault(v => v != null);

        public bool PerformClick()
        {
            OnClick();
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }

        public bool IsFocused => (Context as Activity)?.focus == this;

        /// <summary>Only edit fields take the focus, as in touch mode; the window's focused view loses it first.</summary>
        public bool RequestFocus()
        {
            if (!(this is EditText) || !(Context is Activity window)) return false;
            var old = window.focus;
            if (old == this) return true;
            window.focus = this;
            old?.FocusChange?.Invoke(old, new FocusChangeEventArgs(false));
            FocusChange?.Invoke(this, new FocusChangeEventArgs(true));
            return true;
        }

        public bool Post(Action action)
        {
            Host.Post(action);
            return true;
        }

        public virtual bool OnTouchEvent(MotionEvent e) => false;

        public int MeasuredWidth { get; private set; }
        public int MeasuredHeight { get; private set; }
        /// <summary>
        /// Always true in this stub; in Android it reports whether a layout pass is still pending.
        /// </summary>
        public bool IsLayoutRequested => true;
        /// <summary>
        /// Empty in this stub; Android's Layout sets the view's bounds and calls OnLayout.
        /// </summary>
        public void Layout(int l, int t, int r, int b) { }
        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight) { MeasuredWidth = measuredWidth; MeasuredHeight = measuredHeight; }
        protected internal virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) => SetMeasuredDimension(MeasureSpec.GetSize(widthMeasureSpec), MeasureSpec.GetSize(heightMeasureSpec));

        public static class MeasureSpec
        {
            const int ModeMask = unchecked((int)0xC0000000);
            public static int GetSize(int measureSpec) => measureSpec & ~ModeMask;
            public static MeasureSpecMode GetMode(int measureSpec) => (MeasureSpecMode)(measureSpec & ModeMask);
            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & ~ModeMask) | ((int)mode & ModeMask);
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; }
            public bool HasFocus { get; }
        }
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context) { }

        internal override IEnumerable<View> Children => children;
        public int ChildCount => Children.Count();
        public View GetChildAt(int index) => Children.ElementAtOrDefault(index);

        public void AddView(View child) => children.Add(child);

        public void RemoveView(View view) => children.Remove(view);
        public void RemoveAllViews() => children.Clear();
        /// <summary>
        /// This stub passes the parent's specs straight to the child; Android's MeasureChild first
        /// derives the child's specs from its LayoutParams and the parent's padding.
        /// </summary>
        protected void MeasureChild(View child, int parentWidthMeasureSpec, int parentHeightMeasureSpec) => child.OnMeasure(parentWidthMeasureSpec, parentHeightMeasureSpec);
        protected virtual void OnLayout(bool changed, int l, int t, int r, int b) { }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1, WrapContent = -2;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public int Width { get; set; }
            public int Height { get; set; }
        }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        readonly Context context;
        internal LayoutInflater(Context context) { this.context = context; }
        /// <summary>
        /// root and attachToRoot are ignored in this stub, so the view is never added to root and
        /// is always what is returned; in Android, attachToRoot adds the view to root and returns
        /// root.
        /// </summary>
        public View Inflate(int resource, ViewGroup root, bool attachToRoot = false) => Host.Inflate(context, resource);
    }

    public interface IMenu { }

    public interface IMenuItem
    {
        int ItemId { get; }
    }

    class Menu : IMenu
    {
        internal readonly List<MenuItem> items = new List<MenuItem>();
    }

    class MenuItem : IMenuItem
    {
        public int ItemId { get; set; }
        public string Title { get; set; }
    }

    public class MenuInflater : Java.Lang.Object
    {
        public void Inflate(int menuRes, IMenu menu) => Host.InflateMenu(menuRes, (Menu)menu);
    }
}

namespace Android.Views.InputMethods
{
    public class InputMethodManager : Java.Lang.Object
    {
        /// <summary>The stand-in shows no soft keyboard, so there is none to hide.</summary>
        public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, int flags) => false;
    }
}

namespace Android.Database
{
    public abstract class DataSetObserver : Java.Lang.Object
    {
        public virtual void OnChanged() { }
    }
}

namespace Android.Widget
{
    public enum ToastLength { Short = 0, Long = 1 }

    public interface ICheckable
    {
        bool Checked { get; set; }
        void Toggle();
    }

    public class Toast : Java.Lang.Object
    {
        string text;
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast { text = text };
        public void Show() => Host.Record("toast: " + text);
    }

    public class TextView : View
    {
        string text = "";

        public TextView(Context context) : base(context) { }

        public event EventHandler<TextChangedEventArgs> TextChanged;
        public InputTypes InputType { get; set; }

        public string Text
        {
            get { return text; }
            set
            {
                text = value ?? "";
                TextChanged?.Invoke(this, new TextChangedEventArgs());
            }
        }

        /// <summary>The phone's screen shows no colours.</summary>
        public void SetTextColor(Color color) { }
        internal override string Describe() => $"\"{text}\"" + (IsFocused ? " (focused)" : "");
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
    }

    public class CompoundButton : Button, ICheckable
    {
        bool isChecked;

        public CompoundButton(Context context) : base(context) { }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
            }
        }

        public void Toggle() => Checked = !Checked;
        internal override void OnClick() => Toggle();
        internal override string Describe() => (Checked ? "[x] " : "[ ] ") + base.Describe();

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
    }

    public class ImageView : View
    {
        Bitmap bitmap;

        public ImageView(Context context) : base(context) { }

        public void SetImageBitmap(Bitmap bm) => bitmap = bm;
        internal override string Describe() => bitmap == null ? "" : $"[{bitmap}]";
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
    }

    public class AdapterView : ViewGroup
    {
        public AdapterView(Context context) : base(context) { }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(int position) { Position = position; }
            public int Position { get; }
        }

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(int position) { Position = position; }
            public int Position { get; }
        }
    }

    public class AbsListView : AdapterView
    {
        public AbsListView(Context context) : base(context) { }

        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    /// <summary>Builds a row for each item of its adapter, then its footers, and builds them anew when the data changes.</summary>
    public class ListView : AbsListView
    {
        internal const int RowHeight = 48;
        readonly List<View> rows = new List<View>(), footers = new List<View>();
        BaseAdapter adapter;
        internal bool singleChoice;

        public ListView(Context context) : base(context) { }

        public event EventHandler<ItemClickEventArgs> ItemClick;
        public int CheckedItemPosition { get; private set; } = -1;
        internal override IEnumerable<View> Children => rows.Concat(footers);

        public BaseAdapter Adapter
        {
            get { return adapter; }
            set
            {
                // A null adapter throws here, unlike Android, which accepts it and empties the
                // list.
                adapter = value;
                adapter.RegisterDataSetObserver(new Observer(this));
                Refresh();
            }
        }

        void Refresh()
        {
            var old = rows.ToArray();
            rows.Clear();
            for (int i = 0; i < adapter.Count; i++)
            {
                rows.Add(adapter.GetView(i, i < old.Length ? old[i] : null, this));
            }
        }

        public void AddFooterView(View v, Java.Lang.Object data, bool isSelectable) => footers.Add(v);

        public void SetItemChecked(int position, bool value)
        {
            if (!singleChoice) return;
            if (value) CheckedItemPosition = position; else if (position == CheckedItemPosition) CheckedItemPosition = -1;
        }

        /// <summary>The stand-in shows every row, so there is nothing to scroll to.</summary>
        public void SetSelection(int position) { }

        /// <summary>Rows stand RowHeight apart from the top.</summary>
        public int PointToPosition(int x, int y) => y >= 0 && y / RowHeight < rows.Count ? y / RowHeight : -1;

        /// <summary>A tap on a row raises ItemClick; one on a footer clicks the footer.</summary>
        internal bool ClickRow(int position)
        {
            if (position < 0 || position >= rows.Count + footers.Count) return false;
            if (position < rows.Count) ItemClick?.Invoke(this, new ItemClickEventArgs(position)); else footers[position - rows.Count].PerformClick();
            return true;
        }

        class Observer : DataSetObserver
        {
            readonly ListView list;
            public Observer(ListView list) { this.list = list; }
            public override void OnChanged() => list.Refresh();
        }
    }

    public class Spinner : AdapterView
    {
        int reported = int.MinValue;
        ArrayAdapter adapter;

        public Spinner(Context context) : base(context) { }

        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        public int SelectedItemPosition { get; private set; } = -1;
        public object SelectedItem => SelectedItemPosition >= 0 ? adapter.items[SelectedItemPosition] : null;

        public ArrayAdapter Adapter
        {
            get { return adapter; }
            set
            {
                adapter = value;
                SelectedItemPosition = adapter.Count > 0 ? 0 : -1;
            }
        }

        public void SetSelection(int position)
        {
            SelectedItemPosition = position;
            if (reported != int.MinValue) OnShown();
        }

        /// <summary>Reports the selection when the spinner is first shown and whenever it changes.</summary>
        internal override void OnShown()
        {
            if (SelectedItemPosition == reported) return;
            reported = SelectedItemPosition;
            if (reported >= 0) ItemSelected?.Invoke(this, new ItemSelectedEventArgs(reported));
        }

        internal override string Describe() => $"<{SelectedItem}>";
    }

    public abstract class BaseAdapter : Java.Lang.Object
    {
        readonly List<DataSetObserver> observers = new List<DataSetObserver>();

        public abstract int Count { get; }
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public void RegisterDataSetObserver(DataSetObserver observer) => observers.Add(observer);
        public void NotifyDataSetChanged() => observers.ToList().ForEach(o => o.OnChanged());
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
    }

    public class ArrayAdapter : Java.Lang.Object
    {
        internal string[] items;

        public int Count => items.Length;
        public static ArrayAdapter CreateFromResource(Context context, int textArrayResId, int textViewResId) => new ArrayAdapter { items = Host.GetArray(textArrayResId) };
        public void SetDropDownViewResource(int resource) { }
    }

    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int textViewResourceId, T[] objects) { items = objects.Select(o => o.ToString()).ToArray(); }
    }
}

namespace Android.Support.V4.App
{
    public class FragmentActivity : Activity { }

    public class Fragment : Java.Lang.Object
    {
        public FragmentActivity Activity { get; internal set; }
        public Bundle Arguments { get; set; }
        public string GetString(int resId) => Host.GetString(resId);
        public void StartActivityForResult(Intent intent, int requestCode) => Activity.StartActivityForResult(intent, requestCode);
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnStart() { }
    }

    public abstract class FragmentPagerAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }
        public abstract Fragment GetItem(int position);
        public abstract string GetPageTitle(int position);
    }
}

namespace Android.Support.V4.View
{
    /// <summary>Shows one page; the fragment of a page is made the first time the page is shown, and kept.</summary>
    public class ViewPager : ViewGroup
    {
        readonly Dictionary<int, Android.Views.View> pages = new Dictionary<int, Android.Views.View>();

        public ViewPager(Context context) : base(context) { }

        public FragmentPagerAdapter Adapter { get; set; }
        public int CurrentItem { get; private set; }
        public void SetCurrentItem(int item, bool smoothScroll) => CurrentItem = Math.Max(0, Math.Min(item, Adapter.Count - 1));
        internal override IEnumerable<Android.Views.View> Shown => pages.TryGetValue(CurrentItem, out var page) ? new[] { page } : Enumerable.Empty<Android.Views.View>();

        internal override void OnShown()
        {
            // Only the current page is made here; Android's ViewPager also makes the pages on
            // either side of it, one each by default.
            if (Adapter == null || pages.ContainsKey(CurrentItem)) return;
            var fragment = Adapter.GetItem(CurrentItem);
            fragment.Activity = (FragmentActivity)Context;
            fragment.OnCreate(null);
            var page = fragment.OnCreateView(fragment.Activity.LayoutInflater, this, null);
            AddView(page);
            pages[CurrentItem] = page;
            fragment.OnActivityCreated(null);
            fragment.OnStart();
        }
    }
}

namespace ViewPagerIndicator
{
    public class TabsAdapter : FragmentPagerAdapter
    {
        readonly List<(string Title, Java.Lang.Class Class, Bundle Args)> tabs = new List<(string, Java.Lang.Class, Bundle)>();

        public TabsAdapter(FragmentActivity activity) { }

        public void AddTab(string title, Java.Lang.Class clss, Bundle args = null) => tabs.Add((title, clss, args));
        public override int Count => tabs.Count;
        public override string GetPageTitle(int position) => tabs[position].Title;

        public override Fragment GetItem(int position)
        {
            var fragment = (Fragment)Activator.CreateInstance(tabs[position].Class.Type);
            fragment.Arguments = tabs[position].Args;
            return fragment;
        }
    }

    /// <summary>Shows the pager's page titles; choosing a tab changes the pager's page.</summary>
    public class TabPageIndicator : Android.Views.View
    {
        ViewPager pager;

        public TabPageIndicator(Context context) : base(context) { }

        public event EventHandler PageSelected;
        public void SetViewPager(ViewPager view) => pager = view;
        internal int Count => pager.Adapter.Count;

        internal void Select(int item)
        {
            pager.SetCurrentItem(item, true);
            PageSelected?.Invoke(this, EventArgs.Empty);
        }

        internal override string Describe() => string.Join(" | ", Enumerable.Range(0, Count).Select(i => i == pager.CurrentItem ? $"[{pager.Adapter.GetPageTitle(i)}]" : pager.Adapter.GetPageTitle(i)));
    }
}
