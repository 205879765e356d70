using System.IO;
using System.Net;
using Android.App;
using Xunit;

namespace Tests
{
    public class BannerTests
    {
        const string LavinaUrl = "http://www.vendor.example/products/sistema_lavina.php";

        static string StartWithProxy(string proxy)
        {
            WebRequest.DefaultWebProxy = new WebProxy(proxy);
            return Phone.Start(() => Phone.AddDevice("Ворота", "Открыть", "+79160000001"));
        }

        [Fact]
        public void BuiltInBannerOpensItsAddress()
        {
            string screen = Phone.Start(() => Phone.AddDevice("Ворота", "Открыть", "+79160000001"));

            Assert.Contains("imageBanner ImageView [lavina]", screen);
            Assert.Contains("* browser opens " + LavinaUrl, Phone.Do("tap imageBanner"));
        }

        [Fact]
        public void AdvertsOfTheAskedTagsTakeTurnsEveryTenSeconds()
        {
            var service = AdService.Server.Start("http://127.0.0.1:5082", Path.Combine(System.AppContext.BaseDirectory, "ads.txt"));
            try
            {
                StartWithProxy("http://127.0.0.1:5082");
                Phone.Do("wait 2");
                Assert.Equal(2, ((GSMDevice.DevicesActivity)Host.Top).banners.Count);
                Assert.Contains("* browser opens http://ads.example/one", Phone.Do("tap imageBanner"));

                string screen = Phone.Do("wait 10", "tap imageBanner");
                Assert.Contains("imageBanner ImageView [320x50]", screen);
                Assert.Contains("* browser opens http://ads.example/two", screen);
            }
            finally
            {
                service.StopAsync().Wait();
            }
        }

        [Fact]
        public void UnreachableServiceKeepsTheBuiltInBanner()
        {
            var service = AdService.Server.Start("http://127.0.0.1:5083", Path.Combine(System.AppContext.BaseDirectory, "ads.txt"));
            service.StopAsync().Wait();
            StartWithProxy("http://127.0.0.1:5083");

            string screen = Phone.Do("wait 2", "tap imageBanner");
            Assert.Contains("imageBanner ImageView [lavina]", screen);
            Assert.Contains("* browser opens " + LavinaUrl, screen);
        }
    }
}
