/*
 * Passes Checked and Toggle to the child at index 0; a child that is not ICheckable reads as
 * unchecked and ignores changes.
 */
using Android.Content;
using Android.Widget;

namespace GSMDevice
{
	public class DragSortItemViewCheckable : DragSortItemView, ICheckable
	{
		public DragSortItemViewCheckable (Context context) : base(context)
		{
		}

		public bool Checked {
			get {
				var child = GetChildAt(0);
				return (child is ICheckable) && ((ICheckable)child).Checked;
			}
			set {
				var child = GetChildAt(0);
				if (child is ICheckable) {
					((ICheckable)child).Checked = value;
				}
			}
		}

		public void Toggle ()
		{
			var child = GetChildAt(0);
			if (child is ICheckable) {
				((ICheckable)child).Toggle();
			}
		}
	}
}
