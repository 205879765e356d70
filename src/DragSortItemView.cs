/*
 * Lays out a single list-item child at index 0, letting it take its own height and pinning it to
 * the top or bottom of the item according to Gravity.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Lang;

namespace GSMDevice
{
	public class DragSortItemView : ViewGroup
	{
        private GravityFlags mGravity = GravityFlags.Top;

		public DragSortItemView (Context context) : base(context)
		{
			// Set default layout params (subclass of AbsListView.LayoutParams)
			LayoutParameters = new AbsListView.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
		}

		public GravityFlags Gravity {
			get {
				return this.mGravity;
			}
			set {
				this.mGravity = value;
			}
		}

		protected override void OnLayout (bool changed, int left, int top, int right, int bottom)
		{
			View child = GetChildAt(0);
			if (child == null)
				return;

			if (mGravity == GravityFlags.Top) {
				child.Layout (0, 0, MeasuredWidth, child.MeasuredHeight);
			} else {
				// Any Gravity other than Top aligns the child's bottom with the item's, e.g. an
				// item 120 high and a child 80 high puts the child from 40 to 120.
				child.Layout (0, MeasuredHeight - child.MeasuredHeight, MeasuredWidth, MeasuredHeight);
			}
		}

		protected override void OnMeasure (int widthMeasureSpec, int heightMeasureSpec)
		{
			int heightSize = MeasureSpec.GetSize (heightMeasureSpec);
			int widthSize = MeasureSpec.GetSize (widthMeasureSpec);
			MeasureSpecMode heightMode = MeasureSpec.GetMode (heightMeasureSpec);

			View child = GetChildAt (0);
			if (child == null) {
				SetMeasuredDimension (widthSize, 0);
				return;
			}

			// The child is remeasured only when it asked for layout, with an unspecified height so
			// its content decides it.
			if (child.IsLayoutRequested) {
				// Always let child be as tall as it wants.
				MeasureChild (child, widthMeasureSpec, MeasureSpec.MakeMeasureSpec (0, MeasureSpecMode.Unspecified));
			}

			// Under an unspecified height a positive LayoutParameters.Height wins over the child's
			// height; other modes keep the spec size.
			if (heightMode == MeasureSpecMode.Unspecified) {
				ViewGroup.LayoutParams lp = LayoutParameters;
				if (lp.Height > 0) {
					heightSize = lp.Height;
				} else {
					heightSize = child.MeasuredHeight;
				}
			}

			SetMeasuredDimension (widthSize, heightSize);
		}
	}
}
