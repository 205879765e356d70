using Android.Content;
using Android.Database;
using Android.Views;
using Android.Widget;

namespace GSMDevice
{
	/// <summary>
	/// ListView whose rows can be dragged: a touch that goes down on one row and up on another
	/// drops the first at the second's place. Each row is wrapped in a DragSortItemView.
	/// </summary>
	public class DragSortListView : ListView
	{
		private IDropListener mDropListener;
		private int mDragPos = -1;

		public interface IDropListener
		{
			void OnItemDrop(int from, int to);
		}

		public DragSortListView (Context context) : base(context)
		{
		}

		/// <summary>
		/// The adapter is also the drop listener when it is one.
		/// </summary>
		public void SetAdapter (BaseAdapter adapter)
		{
			mDropListener = adapter as IDropListener;
			Adapter = new AdapterWrapper(adapter);
		}

		public override bool OnTouchEvent (MotionEvent ev)
		{
			int pos = PointToPosition((int)ev.GetX(), (int)ev.GetY());
			switch (ev.Action) {
			case MotionEventActions.Down:
				mDragPos = pos;
				return pos >= 0;
			case MotionEventActions.Up:
				if (mDragPos >= 0 && pos >= 0 && pos != mDragPos && mDropListener != null) {
					mDropListener.OnItemDrop(mDragPos, pos);
				}
				mDragPos = -1;
				return true;
			}
			return base.OnTouchEvent(ev);
		}

		/// <summary>
		/// Moves the checked row with the dragged one; a checked row between the two shifts by one.
		/// </summary>
		public void MoveCheckState (int from, int to)
		{
			int pos = CheckedItemPosition;
			if (pos == from) {
				SetItemChecked(to, true);
			} else if (from < to && pos > from && pos <= to) {
				SetItemChecked(pos - 1, true);
			} else if (from > to && pos >= to && pos < from) {
				SetItemChecked(pos + 1, true);
			}
		}

		private class AdapterWrapper : BaseAdapter
		{
			private BaseAdapter mAdapter;

			public AdapterWrapper (BaseAdapter adapter)
			{
				mAdapter = adapter;
				mAdapter.RegisterDataSetObserver(new WrapperObserver(this));
			}

			public override int Count {
				get {
					return mAdapter.Count;
				}
			}

			public override long GetItemId (int position)
			{
				return mAdapter.GetItemId(position);
			}

			public override View GetView (int position, View convertView, ViewGroup parent)
			{
				// The row of a reused wrapper goes back to the adapter to be reused too; a new row
				// gets a new wrapper, since a view sits in one parent only.
				DragSortItemView v = (DragSortItemView)convertView;
				View oldChild = (v == null) ? null : v.GetChildAt(0);
				View child = mAdapter.GetView(position, oldChild, parent);
				if (child != oldChild) {
					v = (child is ICheckable) ? new DragSortItemViewCheckable(parent.Context) : new DragSortItemView(parent.Context);
					v.AddView(child);
				}
				return v;
			}
		}

		private class WrapperObserver : DataSetObserver
		{
			private BaseAdapter mWrapper;

			public WrapperObserver (BaseAdapter wrapper)
			{
				mWrapper = wrapper;
			}

			public override void OnChanged ()
			{
				mWrapper.NotifyDataSetChanged();
			}
		}
	}
}
