/*
 * Builds and shows an AlertDialog in one call, with the title given either as text or as a string
 * resource id. ShowOKCancel shows the system Yes and No buttons, and ShowOK a single OK button.
 * Every dialog is cancelable, so Back can dismiss it. Nothing is returned, so callers react only
 * through the button handlers.
 */
using Android.Content;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Java.IO;
using Java.Lang;
using Android.Support.V4.App;
using Android.Content.Res;
using Android.Runtime;
using Android.Database;
using Android.Provider;
using Android.Widget;
using Android.Views;
using Camera = Android.Hardware.Camera;
using Android;

namespace GSMDevice
{
   public static class Popup
   {

       public static void ShowOKCancel(Context context, string title, string message, System.EventHandler<DialogClickEventArgs> handlerOK, System.EventHandler<DialogClickEventArgs> handlerCancel)
       {
           AlertDialog.Builder alert = new AlertDialog.Builder(context);
           // Show ends the chain, so the dialog is shown before the method returns and the caller
           // never holds a reference to it.
           alert.SetTitle(title)
           .SetMessage(message)
           .SetCancelable(true)
           .SetPositiveButton(Android.Resource.String.Yes, handlerOK)
           .SetNegativeButton(Android.Resource.String.No, handlerCancel)
           .Show();
       }

       /// <summary>
       /// Same as the five-argument form, but with no handler for No.
       /// </summary>
       public static void ShowOKCancel(Context context, string title, string message, System.EventHandler<DialogClickEventArgs> handlerOK)
       {
           ShowOKCancel(context, title, message, handlerOK, null);
       }

       /// <summary>
       /// Matches the string-title overload except that the builder resolves the title from a
       /// resource id.
       /// </summary>
       public static void ShowOKCancel(Context context, int titleId, string message, System.EventHandler<DialogClickEventArgs> handlerOK, System.EventHandler<DialogClickEventArgs> handlerCancel)
       {
           AlertDialog.Builder alert = new AlertDialog.Builder(context);
           alert.SetTitle(titleId)
           .SetMessage(message)
           .SetCancelable(true)
           .SetPositiveButton(Android.Resource.String.Yes, handlerOK)
           .SetNegativeButton(Android.Resource.String.No, handlerCancel)
           .Show();
       }

       public static void ShowOKCancel(Context context, int titleId, string message, System.EventHandler<DialogClickEventArgs> handlerOK)
       {
           ShowOKCancel(context, titleId, message, handlerOK, null);
       }

       public static void ShowOK(Context context, string title, string message, System.EventHandler<DialogClickEventArgs> handlerOK)
       {
           AlertDialog.Builder alert = new AlertDialog.Builder(context);
           alert.SetTitle(title)
           .SetMessage(message)
           .SetCancelable(true)
           .SetPositiveButton(Android.Resource.String.Ok, handlerOK)
           .Show();
       }

       /// <summary>
       /// DeviceEditActivity calls this overload with Resource.String.app_name as the title.
       /// </summary>
       public static void ShowOK(Context context, int titleId, string message, System.EventHandler<DialogClickEventArgs> handlerOK)
       {
           AlertDialog.Builder alert = new AlertDialog.Builder(context);
           alert.SetTitle(titleId)
             .SetMessage(message)
             .SetCancelable(true)
             .SetPositiveButton(Android.Resource.String.Ok, handlerOK)
             .Show();
       }
   }

}
