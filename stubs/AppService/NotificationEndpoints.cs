// Stand-in for the REST service's notifications: api/Notifications/*.
namespace AppService;

public static class NotificationEndpoints
{
    public static void Map(WebApplication app, Store store)
    {
        app.MapGet("/api/Notifications/GetUserNotifications", (HttpRequest request) =>
        {
            lock (store.Gate)
            {
                User user = store.UserById(request.Query["userID"]);
                List<object> notifications = store.Notifications
                    .Where(n => user != null && n.User == user)
                    .Select(n => Store.NotificationJson(request, n))
                    .ToList();
                if (notifications.Count == 0)
                    return Store.Text("Notifications not found");
                return Results.Json(notifications);
            }
        });

        app.MapGet("/api/Notifications/DeleteUserNotifications", (HttpRequest request) =>
        {
            lock (store.Gate)
            {
                User user = store.UserById(request.Query["userID"]);
                store.Notifications.RemoveAll(n => user != null && n.User == user);
                return Store.Text("Notifications not found");
            }
        });
    }
}
