// Stand-in for the advert service that DevicesActivity asks for banners.
using System.Text.Json;

namespace AdService
{
    public static class Server
    {
        public static WebApplication Start(string url, string adsFile)
        {
            var builder = WebApplication.CreateBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls(url);
            var app = builder.Build();
            string dir = Path.GetDirectoryName(Path.GetFullPath(adsFile));
            app.MapGet("/Service.asmx/JsonGetAdArray", (string[] Tags) =>
            {
                var ads = File.ReadAllLines(adsFile)
                    .Select(l => l.Trim())
                    .Where(l => l.Length > 0 && !l.StartsWith("#"))
                    .Select(l => l.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
                    .Where(f => f.Length >= 3 && f[2].Split(',').Intersect(Tags ?? [], StringComparer.OrdinalIgnoreCase).Any())
                    .Select(f => new { ImageBytes = File.ReadAllBytes(Path.Combine(dir, f[0])), URL = f[1] })
                    .ToList();
                return Results.Json(ads, new JsonSerializerOptions());
            });
            app.StartAsync().GetAwaiter().GetResult();
            return app;
        }

        static void Main(string[] args)
        {
            string url = args.Length > 0 ? args[0] : "http://127.0.0.1:5081";
            string adsFile = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "ads.txt");
            var app = Start(url, adsFile);
            Console.WriteLine($"AdService listening on {url} (ads: {adsFile})");
            app.WaitForShutdown();
        }
    }
}
