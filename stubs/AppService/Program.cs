// Stand-in for the app's REST service (its host): ASP.NET Core minimal APIs on Kestrel, data kept in
// memory, uploaded files kept in a folder and served back under /Uploads/{file}.
namespace AppService;

public static class Program
{
    public static void Main(string[] args)
    {
        string url = ArgValue(args, "--urls") ?? "http://127.0.0.1:6546";
        string filesDir = ArgValue(args, "--files")
            ?? Path.Combine(Path.GetTempPath(), "AppService-" + Guid.NewGuid().ToString("N"));
        WebApplication app = Start(url, filesDir);
        app.WaitForShutdown();
    }

    // Builds and starts the service on url, keeping uploads in filesDir; the caller stops it with StopAsync.
    public static WebApplication Start(string url, string filesDir)
    {
        filesDir = Path.GetFullPath(filesDir);
        Directory.CreateDirectory(filesDir);

        // No config file watchers: tests start many instances in one process.
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions
        {
            Args = new[] { "--hostBuilder:reloadConfigOnChange=false" }
        });
        builder.WebHost.UseUrls(url);
        builder.WebHost.ConfigureKestrel(options => options.Limits.MaxRequestBodySize = null);
        builder.Logging.ClearProviders();
        builder.Logging.AddConsole();
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        builder.Services.ConfigureHttpJsonOptions(options => options.SerializerOptions.PropertyNamingPolicy = null);

        WebApplication app = builder.Build();
        var store = new Store(filesDir);
        AccountEndpoints.Map(app, store);
        AlbumEndpoints.Map(app, store);
        NotificationEndpoints.Map(app, store);
        UploadEndpoints.Map(app, store);

        app.StartAsync().GetAwaiter().GetResult();
        return app;
    }

    static string ArgValue(string[] args, string name)
    {
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == name && i + 1 < args.Length)
                return args[i + 1];
            if (args[i].StartsWith(name + "="))
                return args[i].Substring(name.Length + 1);
        }
        return null;
    }
}
