/*
 * Launcher screen that loads the device list into the static devices field, starts a background
 * service and shows one DeviceViewFragment tab per device. With no devices it jumps straight to
 * DeviceEditActivity. It also sends device commands as phone calls or confirmed SMS messages, and
 * relays "LogChanged" broadcasts to subscribers of its LogChanged event. A banner image rotates
 * every 10 seconds, starting from a local banner and switching to ads fetched asynchronously from
 * an ad service. The banner timer and the broadcast receiver are started in OnResume and stopped
 * in OnPause, so both are only live while the screen is in the foreground.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using System.Net;
using System.Timers;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Telephony;
using Android.Net;
using Android.Provider;
using Android.Graphics;

using Android.Support.V4.App;
using Android.Support.V4.View;
using ViewPagerIndicator;

using Newtonsoft.Json;


namespace GSMDevice
{
    [Activity(Label = "GSMDevice", MainLauncher = true, Theme = "@style/LightThemeSelector")]
    public class DevicesActivity : FragmentActivity
    {
        private ViewPager viewPager;
        private TabsAdapter tabsAdapter;
        private TabPageIndicator pageIndicator;

        /// <summary>
        /// Static, so the list is shared with fragments and other activities. OnCreate reloads it
        /// from the database when UseDB is set, and otherwise keeps any list that already exists.
        /// </summary>
        public static List<Device> devices;
        /// <summary>
        /// Also read by DevDetailsFragment to decide whether edits reach DevicesRepository.
        /// </summary>
        public static bool UseDB = true;

        public static bool AllowSMS = true;
        public static bool ShowAds = true;

        private LogChangedReceiver logChangedReceiver;

        /// <summary>
        /// An instance field, so each new instance of the activity fetches ads again.
        /// </summary>
        private Boolean AdBannersLoaded = false;

        public class LogChangedEventArgs : EventArgs // событие об изменении журнала
        {
            public int DeviceId { get; private set; }
            public LogChangedEventArgs(int deviceID)
            {
                DeviceId = deviceID;
            }
        }

        /// <summary>
        /// Registered in OnResume with the activity as context, so the context cast here reaches
        /// the registering DevicesActivity.
        /// </summary>
        private class LogChangedReceiver : BroadcastReceiver // BroadcastReceiver для получения события об изменении журнала
        {
            public override void OnReceive(Context context, Intent intent)
            {
                int devId = intent.GetIntExtra("devId", 0);
                // A missing extra gives the default 0, and that is ignored.
                if (devId > 0)
                {
                    ((DevicesActivity)context).HandleLogChanged(devId); // вызов события об изменении журнала
                }
                // For an ordered broadcast this stops lower-priority receivers from also getting
                // it.
                InvokeAbortBroadcast();
            }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Устройства загружаем до base.OnCreate: он восстанавливает фрагменты, которые их ищут
            if (UseDB)
            {
                devices = DevicesRepository.GetDevices();
            }
            else
            {
                // Фейковые устройства, когда не используем БД
                devices = devices ?? DevicesRepository.GetFakeDevices();
            }

            base.OnCreate(savedInstanceState);

            // Запускаем сервис
            Intent serviceIntent = new Intent("com.arsenal.GsmDeviceService");
            StartService(serviceIntent);

            // OpenEditDevice already finishes this activity. The return skips all the tab and
            // banner setup, so viewPager stays null.
            if (devices.Count == 0)
            {
                //Если нет устройств, создаем новое
                OpenEditDevice(0);
                Finish();
                return;
            }
            SetContentView(Resource.Layout.Devices);

            //Определяем вкладки
            viewPager = viewPager ?? FindViewById<ViewPager>(Resource.Id.DevicesViewPager);
            tabsAdapter = new TabsAdapter(this);
            foreach (var dev in devices)
            {
                Bundle fragmentArgs = new Bundle();
                fragmentArgs.PutInt("devId", dev.Id);
                // Tabs are added in list order, so a tab's position equals the device's index in
                // devices, which OnOptionsItemSelected relies on.
                tabsAdapter.AddTab(dev.Name, Java.Lang.Class.FromType(typeof(DeviceViewFragment)), fragmentArgs);
            }
            viewPager.Adapter = tabsAdapter;

            pageIndicator = pageIndicator ?? FindViewById<TabPageIndicator>(Resource.Id.DevPageIndicator);
            pageIndicator.SetViewPager(viewPager);

            // Запомним последнее открытое устройство
            ISharedPreferences preferences = Android.App.Application.Context.GetSharedPreferences("GsmDevice", FileCreationMode.Private);
            if (preferences != null)
            {
                // Restores the tab index saved in OnDestroy, or the first tab if none was saved.
                viewPager.SetCurrentItem(preferences.GetInt("tab", 0), false);
            }

            // Пример баннеров
            if (banners == null)
            {
                banners = new List<Banner>();
                banners.Add(CreateBannerFromResource(Resource.Drawable.lavina, "http://www.vendor.example/products/sistema_lavina.php"));
            }

            // Баннеры из рекламной службы
            if (ShowAds && !AdBannersLoaded)
            {
                string URL = "http://adservice.vendor.example:1781/Service.asmx/JsonGetAdArray?Tags=Android&Tags=SmsShortcut";

                // The request runs asynchronously, and Reply is called on a background thread when
                // it completes.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(new System.Uri(URL));

                // Request Callback
                AsyncCallback Reply = delegate (IAsyncResult ar)
                {
                    try
                    {
                        using (HttpWebResponse response = (HttpWebResponse)request.EndGetResponse(ar))
                        {
                            using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                            {
                                string read_data = sr.ReadToEnd();
                                List<Ad> ads = JsonConvert.DeserializeObject<List<Ad>>(read_data);
                                // The banner list is swapped on the UI thread, the same thread
                                // ChangeBanner uses, so a rotation never sees a half-assigned
                                // list.
                                RunOnUiThread(() =>
                                {
                                    // A null or empty answer keeps the local banners. Any network
                                    // or JSON error is swallowed by the catch below with the same
                                    // result.
                                    if (ads != null && ads.Count > 0)
                                    {
                                        AdBannersLoaded = true;
                                        // banner_ix is not reset here. ChangeBanner wraps it, for
                                        // example from 3 with two ads back to 0.
                                        banners = ads.Select(ad => CreateBannerFromAd(ad)).ToList();
                                    }
                                });
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                };

                request.BeginGetResponse(Reply, request);
            }

            // Добавим баннеры
            imageBanner = imageBanner ?? FindViewById<ImageView>(Resource.Id.imageBanner);
            // With ShowAds off the banner is hidden and ChangeBanner does nothing.
            imageBanner.Visibility = (ShowAds) ? ViewStates.Visible : ViewStates.Gone;
            // The first call moves banner_ix from -1 to 0, so the click handler below has a valid
            // index.
            ChangeBanner();
            // System.Timers.Timer fires on a pool thread, which is why the update is posted with
            // RunOnUiThread. The timer is only started in OnResume.
            tChangeBnr = new Timer(10000);
            tChangeBnr.Elapsed += delegate
            {
                RunOnUiThread(ChangeBanner);
            };
            imageBanner.Click += delegate
            {
                // Opens the link of the banner shown at that moment.
                Android.Net.Uri uri = Android.Net.Uri.Parse(banners[banner_ix].URL);
                Intent launchBrowser = new Intent(Intent.ActionView, uri);
                launchBrowser.AddCategory(Intent.CategoryBrowsable);
                StartActivity(launchBrowser);
            };

        }

        protected override void OnResume()
        {
            base.OnResume();

            //Запустим таймер показа банеров
            tChangeBnr.Start();

            // Регистрируем события (об изменении журнала)
            logChangedReceiver = logChangedReceiver ?? new LogChangedReceiver();
            IntentFilter filter = new IntentFilter("LogChanged");
            // High priority places this receiver ahead of lower-priority receivers of an ordered
            // "LogChanged" broadcast.
            filter.Priority = 1000;
            RegisterReceiver(logChangedReceiver, filter);
        }

        protected override void OnPause()
        {
            base.OnPause();

            //Остановим таймер показа банеров
            tChangeBnr.Stop();

            UnregisterReceiver(logChangedReceiver); // отменяем регистрацию событий
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // Запомним последнее открытое устройство
            if (viewPager != null)
            {
                ISharedPreferences preferences = Android.App.Application.Context.GetSharedPreferences("GsmDevice", FileCreationMode.Private);
                var editPreferences = preferences.Edit();
                editPreferences.PutInt("tab", viewPager.CurrentItem);
                editPreferences.Commit();
            }
        }

        protected override void OnSaveInstanceState(Bundle outState) //Сохранение текущего состояния
        {
            base.OnSaveInstanceState(outState);
        }

        public override bool OnCreateOptionsMenu(Android.Views.IMenu menu)
        {
            // Создание меню
            MenuInflater.Inflate(Resource.Menu.MenusProject, menu);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            // Выбор пункта меню
            int selDevIx = viewPager.CurrentItem;
            Device device = devices[selDevIx];
            switch (item.ItemId)
            {
                case Resource.Id.MenuItem_AddDevice:
                    OpenEditDevice(0);
                    return true;
                case Resource.Id.MenuItem_EditDevice:
                    OpenEditDevice(device.Id);
                    return true;
                case Resource.Id.MenuItem_DeleteDevice:
                    Popup.ShowOKCancel(this, Resource.String.confirm, string.Format(GetString(Resource.String.remove_device_message), device.Name), delegate
                    {
                        // After deletion the activity restarts to rebuild its tabs. If the list is
                        // then empty, OnCreate sends the user to the editor.
                        if (UseDB)
                        {
                            DevicesRepository.DeleteDevice(device);
                        }
                        devices.Remove(device);
                        RestartActivity();
                    });
                    return true;
                case Resource.Id.MenuItem_About:
                    StartActivity(typeof(AboutActivity));
                    return true;
                default:
                    return base.OnOptionsItemSelected(item);
            }
        }

        /// <summary>
        /// devId 0 asks the editor for a new device. This activity closes in both cases.
        /// </summary>
        private void OpenEditDevice(int devId)
        {
            // Создание/Редактирование устройства
            Intent newIntent = new Intent(this, typeof(DeviceEditActivity));
            newIntent.PutExtra("devId", devId);
            StartActivity(newIntent);
            this.Finish();
        }

        // Пересоздание текущего окна
        private void RestartActivity()
        {
            // Relaunches with its own intent. NoAnimation together with
            // OverridePendingTransition(0, 0) makes the swap look instant.
            Intent selfIntent = this.Intent;
            selfIntent.AddFlags(ActivityFlags.NoAnimation);
            this.Finish();
            this.OverridePendingTransition(0, 0);
            StartActivity(selfIntent);
        }

        public event EventHandler<LogChangedEventArgs> LogChanged; // событие об изменении журнала
        /// <summary>
        /// Called by LogChangedReceiver. The event is raised only when someone has subscribed.
        /// </summary>
        public void HandleLogChanged(int deviceID)
        {
            if (LogChanged != null)
            {
                LogChanged(this, new LogChangedEventArgs(deviceID));
            }
        }

        /// <summary>
        /// rightCmd picks the right-hand text, number and caption of the command instead of the
        /// left-hand ones. An unknown commandId does nothing.
        /// </summary>
        public void SendCommand(Device device, int commandId, bool rightCmd = false)
        {
            // Отправка команды
            Command command = device.Commands.FirstOrDefault(c => c.Id == commandId);
            if (command == null)
            {
                return;
            }
            String cmdText = rightCmd ? command.RightText : command.LeftText;
            switch (command.CommandType)
            {
                case Command.CommandTypes.Phone:
                    // Исходящий звонок
                    String encode = Android.Net.Uri.Encode("#");
                    StartActivity(new Intent(Intent.ActionCall, Android.Net.Uri.Parse("tel:" + cmdText.Replace("#", encode))));
                    break;
                case Command.CommandTypes.Command:
                // Any command type other than Phone is sent by SMS.
                default:
                    // Команда путем отправки SMS
                    int gsmNumId = rightCmd ? command.RightGsmNumId : command.LeftGsmNumId;
                    String cmdCaption = rightCmd ? command.RightName : command.LeftName;
                    GsmNumber phone = device.GsmNumbers.FirstOrDefault(n => n.Id == gsmNumId);
                    if (phone == null)
                    {
                        Popup.ShowOK(this, Resource.String.no_num, GetString(Resource.String.message_to_phone_no_num), null);
                        return;
                    }
                    String phoneNum = phone.Number;
                    // When AllowSMS is off the command is silently not sent.
                    if (AllowSMS)
                    {
                        String msgText = GetString(Resource.String.question_force_command);
                        Popup.ShowOKCancel(this, Resource.String.confirm, string.Format(msgText, cmdCaption), delegate
                        {
                            String msg = string.Format(GetString(Resource.String.message_to_phone), cmdText, phoneNum);
                            Toast.MakeText(this, msg, ToastLength.Short).Show();
                            // Отправляем SMS
                            Intent sentInt = new Intent("SMS_SENT");
                            sentInt.SetFlags(ActivityFlags.NewTask);
                            sentInt.PutExtra("devId", device.Id);
                            sentInt.PutExtra("cmdCaption", cmdCaption);
                            // У каждой кнопки свой requestCode, иначе UpdateCurrent заменит devId и cmdCaption SMS, еще не отправленной другой кнопкой
                            PendingIntent sentPI = PendingIntent.GetBroadcast(this, command.Id * 2 + (rightCmd ? 1 : 0), sentInt, PendingIntentFlags.UpdateCurrent);
                            var smsManager = SmsManager.Default;
                            // The send result arrives later as the "SMS_SENT" broadcast carrying
                            // devId and cmdCaption.
                            smsManager.SendTextMessage(phoneNum, null, cmdText, sentPI, null); // отправка SMS
                        });
                    }
                    break;
            }

        }

        #region  "Баннеры" в правой нижней части экрана
        /// <summary>
        /// -1 means no banner shown yet.
        /// </summary>
        private int banner_ix = -1;
        public List<Banner> banners = null;
        private ImageView imageBanner;
        private Timer tChangeBnr;

        private Banner CreateBannerFromResource(int imgResource, string uri_string)
        {
            Banner banner = new Banner()
            {
                Image = BitmapFactory.DecodeResource(Resources, imgResource),
                URL = uri_string
            };
            return banner;
        }

        private Banner CreateBannerFromAd(Ad ad)
        {
            Banner banner = new Banner()
            {
                Image = BitmapFactory.DecodeByteArray(ad.ImageBytes, 0, ad.ImageBytes.Length),
                URL = ad.URL
            };
            return banner;
        }

        /// <summary>
        /// Advances cyclically, wrapping to 0 after the last banner or whenever the index is past
        /// the end of a replaced list.
        /// </summary>
        private void ChangeBanner()
        {
            if (ShowAds)
            {
                //Следующий баннер
                if (banner_ix < banners.Count - 1)
                {
                    banner_ix++;
                }
                else
                {
                    banner_ix = 0;
                }
                imageBanner.SetImageBitmap(banners[banner_ix].Image);
            }
        }

        #endregion
    }
}
