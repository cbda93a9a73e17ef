// Stand-in for the REST service's uploads (api/Upload/*) and its file server (/Uploads/{file}).
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Net.Http.Headers;

namespace AppService;

public static class UploadEndpoints
{
    static readonly string[] VideoExtensions = { ".mp4", ".m4v", ".mov", ".3gp", ".avi", ".mkv", ".webm", ".wmv" };

    public static void Map(WebApplication app, Store store)
    {
        app.MapPost("/api/Upload/UploadImagesVideosBasedOnUserData", async (HttpRequest request) =>
        {
            string userId = request.Query["userId"];
            string albumId = request.Query["albumId"];
            lock (store.Gate)
            {
                if (store.UserById(userId) == null || store.AlbumById(albumId) == null)
                    return Results.BadRequest();
            }

            List<string> files = await SaveParts(request, store.FilesDir, false);
            if (files == null)
                return Results.BadRequest();

            lock (store.Gate)
            {
                User user = store.UserById(userId);
                Album album = store.AlbumById(albumId);
                if (album == null)
                    return Results.BadRequest();
                foreach (string file in files)
                    store.AddItem(album, file, VideoExtensions.Contains(Path.GetExtension(file)), user);
                if (files.Count > 0)
                    store.Notify(album, user, $"{user.Name} added {files.Count} photos/videos to {album.Name}");
                return Results.Json(Store.ItemsJson(request, album, user));
            }
        });

        app.MapPost("/api/Upload/UploadUserProfileImage", async (HttpRequest request) =>
        {
            string userId = request.Query["userId"];
            lock (store.Gate)
            {
                if (store.UserById(userId) == null)
                    return Results.BadRequest();
            }

            List<string> files = await SaveParts(request, store.FilesDir, true);
            if (files == null || files.Count == 0)
                return Results.BadRequest();

            lock (store.Gate)
            {
                User user = store.UserById(userId);
                user.PhotoPath = Store.FileUrl(request, files[0]);
                return Results.Json(Store.UserJson(user));
            }
        });

        var contentTypes = new FileExtensionContentTypeProvider();
        app.MapGet("/Uploads/{file}", (string file) =>
        {
            string path = Path.Combine(store.FilesDir, Path.GetFileName(file));
            if (!File.Exists(path))
                return Results.NotFound();
            if (!contentTypes.TryGetContentType(path, out string contentType))
                contentType = "application/octet-stream";
            return Results.File(path, contentType);
        });
    }

    // Saves each multipart section (or only the first) under a new unique name that keeps the
    // extension of its Content-Disposition file name; null when the body is not multipart.
    static async Task<List<string>> SaveParts(HttpRequest request, string filesDir, bool firstOnly)
    {
        if (!MediaTypeHeaderValue.TryParse(request.ContentType, out MediaTypeHeaderValue mediaType))
            return null;
        string boundary = HeaderUtilities.RemoveQuotes(mediaType.Boundary).Value;
        if (string.IsNullOrEmpty(boundary))
            return null;

        var saved = new List<string>();
        var reader = new MultipartReader(boundary, request.Body);
        MultipartSection section;
        while ((section = await reader.ReadNextSectionAsync()) != null)
        {
            string original = "";
            if (ContentDispositionHeaderValue.TryParse(section.ContentDisposition, out ContentDispositionHeaderValue disposition))
                original = HeaderUtilities.RemoveQuotes(disposition.FileNameStar.HasValue ? disposition.FileNameStar : disposition.FileName).Value ?? "";
            string name = Guid.NewGuid().ToString("N") + Path.GetExtension(original).ToLowerInvariant();
            using (FileStream file = File.Create(Path.Combine(filesDir, name)))
                await section.Body.CopyToAsync(file);
            saved.Add(name);
            if (firstOnly)
                break;
        }
        return saved;
    }
}
