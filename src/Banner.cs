/*
 * Pairs an Android Bitmap image with a URL string in one object.
 */
using Android.Graphics;

namespace GSMDevice
{
    public class Banner
    {
        public Bitmap Image { get; set; }
        public string URL { get; set; }
    }
}
