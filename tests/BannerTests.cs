using System.IO;
using System.Linq;
using System.Net;
using Android.App;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace Tests
{
    public class BannerTests
    {
        const string LavinaUrl = "http://www.vendor.example/products/sistema_lavina.php";

        /// <summary>The advert service on a free loopback port.</summary>
        static WebApplication StartService() =>
            AdService.Server.Start("http://127.0.0.1:0", Path.Combine(System.AppContext.BaseDirectory, "ads.txt"));

        static string StartWithProxy(WebApplication service)
        {
            // Set before the phone starts, so the proxy is already in place when the app makes its
            // first web request.
            WebRequest.DefaultWebProxy = new WebProxy(service.Urls.First());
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
            var service = StartService();
            try
            {
                StartWithProxy(service);
                // Gives the advert request time to be answered before the banner count is read.
                Phone.Do("wait 2");
                Assert.Equal(2, ((GSMDevice.DevicesActivity)Host.Top).banners.Count);
                Assert.Contains("* browser opens http://ads.example/one", Phone.Do("tap imageBanner"));

                // Ten seconds on, the banner has moved on to the second advert, which is what the
                // tap opens.
                string screen = Phone.Do("wait 10", "tap imageBanner");
                Assert.Contains("imageBanner ImageView [320x50]", screen);
                Assert.Contains("* browser opens http://ads.example/two", screen);
            }
            finally
            {
                service.StopAsync().Wait();
            }
        }

        [Theory]
        [InlineData("null")]
        [InlineData("<html>Service Unavailable</html>")]
        public void AnAnswerWithNoAdvertsKeepsTheBuiltInBanner(string answer)
        {
            var service = WebApplication.Create();
            service.Urls.Add("http://127.0.0.1:0");
            // The answer is sent as plain text; neither the literal null nor the HTML page holds
            // any adverts.
            service.MapGet("/Service.asmx/JsonGetAdArray", () => answer);
            service.StartAsync().Wait();
            try
            {
                StartWithProxy(service);
                string screen = Phone.Do("wait 2", "tap imageBanner");
                Assert.Contains("imageBanner ImageView [lavina]", screen);
                Assert.Contains("* browser opens " + LavinaUrl, screen);
            }
            finally
            {
                service.StopAsync().Wait();
            }
        }

        [Fact]
        public void UnreachableServiceKeepsTheBuiltInBanner()
        {
            var service = StartService();
            // Stopped before the phone starts, so the proxy still points at an address where
            // nothing listens.
            service.StopAsync().Wait();
            StartWithProxy(service);

            string screen = Phone.Do("wait 2", "tap imageBanner");
            Assert.Contains("imageBanner ImageView [lavina]", screen);
            Assert.Contains("* browser opens " + LavinaUrl, screen);
        }
    }
}
