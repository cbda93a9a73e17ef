// Stand-in for the REST service's events (albums): api/Album/*.
namespace AppService;

public static class AlbumEndpoints
{
    public static void Map(WebApplication app, Store store)
    {
        app.MapPost("/api/Album/AddUpdateAlbum", async (HttpRequest request) =>
        {
            IFormCollection form = await Store.Form(request);
            string name = form["AlbumName"];
            string albumId = form["AlbumID"];
            lock (store.Gate)
            {
                User user = store.UserById(form["UserId"]);
                if (user == null || string.IsNullOrWhiteSpace(name))
                    return Store.Text("Please enter valid details");
                if (string.IsNullOrEmpty(albumId))
                {
                    store.AddAlbum(name, user);
                    return Store.Text("Event created successfully");
                }
                Album album = store.AlbumById(albumId);
                if (album == null)
                    return Store.Text("Please enter valid details");
                album.Name = name;
                return Store.Text("Event updated successfully");
            }
        });

        app.MapPost("/api/Album/GetUserAlbums", async (HttpRequest request) =>
        {
            IFormCollection form = await Store.Form(request);
            lock (store.Gate)
            {
                User user = store.UserByEmail(form["Email"]);
                List<object> albums = store.Albums
                    .Where(a => Store.IsMember(a, user))
                    .OrderBy(a => a.Id)
                    .Select(a => Store.AlbumJson(request, a, user))
                    .ToList();
                if (albums.Count == 0)
                    return Store.Text("Albums not found");
                return Results.Json(albums);
            }
        });

        app.MapGet("/api/Album/GetUserAlbumByIDAndEmail", (HttpRequest request) =>
        {
            lock (store.Gate)
            {
                Album album = store.AlbumById(request.Query["albumID"]);
                User user = store.UserByEmail(request.Query["email"]);
                if (album == null || !Store.IsMember(album, user))
                    return Store.Text("Album not found");
                return Results.Json(Store.AlbumJson(request, album, user));
            }
        });

        app.MapGet("/api/Album/DeleteEvent", (HttpRequest request) =>
        {
            lock (store.Gate)
            {
                Album album = store.AlbumById(request.Query["albumID"]);
                if (album == null)
                    return Store.Text("Album not found");
                store.Albums.Remove(album);
                return Store.Text("Event deleted successfully");
            }
        });

        app.MapGet("/api/Album/LeaveEvent", (HttpRequest request) =>
        {
            lock (store.Gate)
            {
                Album album = store.AlbumById(request.Query["albumID"]);
                User user = store.UserById(request.Query["userID"]);
                if (album == null || user == null || !album.Members.Remove(user))
                    return Store.Text("Album not found");
                return Store.Text("You have successfully leaved the event");
            }
        });

        app.MapGet("/api/Album/DeleteAlbumItem", (HttpRequest request) =>
        {
            long.TryParse(request.Query["albumItemID"], out long itemId);
            lock (store.Gate)
            {
                foreach (Album album in store.Albums)
                {
                    AlbumItem item = album.Items.FirstOrDefault(i => i.Id == itemId);
                    if (item == null)
                        continue;
                    album.Items.Remove(item);
                    if (album.CoverItemId == item.Id)
                        album.CoverItemId = null;
                    return Store.Text("Item deleted successfully");
                }
                return Store.Text("Item not found");
            }
        });

        app.MapPost("/api/Album/SetAlbumCoverPhoto", async (HttpRequest request) =>
        {
            IFormCollection form = await Store.Form(request);
            long.TryParse(form["AlbumItemID"], out long itemId);
            lock (store.Gate)
            {
                Album album = store.AlbumById(form["AlbumID"]);
                AlbumItem item = album?.Items.FirstOrDefault(i => i.Id == itemId);
                if (item == null || item.IsVideo)
                    return Store.Text("Item not found");
                album.CoverItemId = item.Id;
                return Store.Text("Cover photo updated Successfully");
            }
        });

        app.MapPost("/api/Album/AddUserToAlbum", async (HttpRequest request) =>
        {
            IFormCollection form = await Store.Form(request);
            string code = form["ReferralCode"];
            lock (store.Gate)
            {
                Album album = store.AlbumById(form["EventID"]);
                User user = store.UserByEmail(form["Email"]);
                bool validCode = album != null && !string.IsNullOrEmpty(code)
                    && album.Members.Any(m => string.Equals(m.ReferralCode, code, StringComparison.OrdinalIgnoreCase));
                if (!validCode || user == null)
                    return Store.Text("Invalid invite, event not found");
                if (!album.Members.Contains(user))
                {
                    album.Members.Add(user);
                    store.Notify(album, user, $"{user.Name} joined the event {album.Name}");
                }
                return Store.Text("Successfully joined the event");
            }
        });
    }
}
