using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;

namespace GSMDevice
{
	[Activity(Label = "@string/AboutTitle", Theme = "@style/LightThemeSelector")]			
	public class AboutActivity : Activity
	{
		#region Activity implementation
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			// Title combines the application name and the about title, separated by " : ".
			Title = GetString(Resource.String.ApplicationName) + " : " + GetString(Resource.String.AboutTitle);

			SetContentView(Resource.Layout.About);
			// VersionName comes from the package manifest, so the shown version always matches the
			// installed build.
			string sVersion = PackageManager.GetPackageInfo(PackageName, 0).VersionName;
			FindViewById<TextView>(Resource.Id.aboutVersion).Text = GetString(Resource.String.AboutVersion) + ": " + sVersion;
		}
		#endregion
	}
}
