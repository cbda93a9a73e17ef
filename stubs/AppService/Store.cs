// Stand-in for the REST service's database: users, events (albums), their items and notifications,
// kept in memory behind one lock, plus the JSON shapes the app reads.
using System.Security.Cryptography;

namespace AppService;

public sealed class User
{
    public string Id;
    public string Email;
    public string Password;
    public string LoginProvider;
    public string Name;
    public string Gender;
    public string PhotoPath;
    public string ReferralCode;
    public string DeviceID;
    public string DeviceOS;
}

public sealed class Album
{
    public long Id;
    public string Name;
    public User Owner;
    public List<User> Members = new List<User>();
    public List<AlbumItem> Items = new List<AlbumItem>();
    public long? CoverItemId;
    public DateTime Created;
}

public sealed class AlbumItem
{
    public long Id;
    public long AlbumId;
    public string FileName;
    public bool IsVideo;
    public User Uploader;
    public DateTime Uploaded;
}

public sealed class Notification
{
    public long Id;
    public User User;
    public string Message;
    public DateTime Date;
    public string PhotoFileName;
}

public sealed class Store
{
    const string CodeChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";

    public readonly object Gate = new object();
    public readonly string FilesDir;
    public readonly List<User> Users = new List<User>();
    public readonly List<Album> Albums = new List<Album>();
    public readonly List<Notification> Notifications = new List<Notification>();
    long lastAlbumId;
    long lastItemId;
    long lastNotificationId;

    public Store(string filesDir)
    {
        FilesDir = filesDir;
    }

    public User UserByEmail(string email) =>
        string.IsNullOrEmpty(email) ? null : Users.FirstOrDefault(u => string.Equals(u.Email, email, StringComparison.OrdinalIgnoreCase));

    public User UserById(string id) =>
        string.IsNullOrEmpty(id) ? null : Users.FirstOrDefault(u => u.Id == id);

    public Album AlbumById(string id) =>
        long.TryParse(id, out long albumId) ? Albums.FirstOrDefault(a => a.Id == albumId) : null;

    public static bool IsMember(Album album, User user) =>
        user != null && (album.Owner == user || album.Members.Contains(user));

    public User AddUser(string email, string password, string provider, string name, string gender, string photoPath)
    {
        string code;
        do
        {
            code = new string(Enumerable.Range(0, 6).Select(_ => CodeChars[RandomNumberGenerator.GetInt32(CodeChars.Length)]).ToArray());
        }
        while (Users.Any(u => u.ReferralCode == code));

        var user = new User
        {
            Id = Guid.NewGuid().ToString(),
            Email = email,
            Password = password,
            LoginProvider = provider,
            Name = name,
            Gender = gender,
            PhotoPath = photoPath,
            ReferralCode = code
        };
        Users.Add(user);
        return user;
    }

    public Album AddAlbum(string name, User owner)
    {
        var album = new Album { Id = ++lastAlbumId, Name = name, Owner = owner, Created = DateTime.Now };
        album.Members.Add(owner);
        Albums.Add(album);
        return album;
    }

    public AlbumItem AddItem(Album album, string fileName, bool isVideo, User uploader)
    {
        var item = new AlbumItem { Id = ++lastItemId, AlbumId = album.Id, FileName = fileName, IsVideo = isVideo, Uploader = uploader, Uploaded = DateTime.Now };
        album.Items.Add(item);
        return item;
    }

    // Tells every member of the album except the one who acted.
    public void Notify(Album album, User actor, string message)
    {
        string photo = CoverFileName(album);
        foreach (User member in album.Members.Where(m => m != actor))
            Notifications.Add(new Notification { Id = ++lastNotificationId, User = member, Message = message, Date = DateTime.Now, PhotoFileName = photo });
    }

    // The cover item's file, else the newest image's, else null.
    public static string CoverFileName(Album album)
    {
        AlbumItem cover = album.Items.FirstOrDefault(i => i.Id == album.CoverItemId)
            ?? album.Items.LastOrDefault(i => !i.IsVideo);
        return cover?.FileName;
    }

    public static string FileUrl(HttpRequest request, string fileName) =>
        fileName == null ? null : $"{request.Scheme}://{request.Host}/Uploads/{fileName}";

    public static object TokenJson(User user, bool withExpireDate)
    {
        var reply = new Dictionary<string, object>
        {
            ["access_token"] = Convert.ToHexString(RandomNumberGenerator.GetBytes(32)),
            ["token_type"] = "bearer",
            ["expires_in"] = 1209599,
            ["userName"] = user.Email
        };
        if (withExpireDate)
            reply["expireDate"] = DateTime.Now.AddDays(14).ToString("o");
        return reply;
    }

    public static object UserJson(User user) =>
        new { user.Id, user.Name, user.Email, user.PhotoPath, user.ReferralCode };

    public static object ItemJson(HttpRequest request, Album album, AlbumItem item, User asker)
    {
        string url = FileUrl(request, item.FileName);
        return new
        {
            AlbumItemID = item.Id,
            AlbumID = item.AlbumId,
            AlbumItemPath = url,
            AlbumVideoPath = item.IsVideo ? url : null,
            IsImage = !item.IsVideo,
            IsVideo = item.IsVideo,
            CanDelete = asker != null && (item.Uploader == asker || album.Owner == asker),
            UploadedUserName = item.Uploader.Name,
            ItemDateTime = item.Uploaded
        };
    }

    public static List<object> ItemsJson(HttpRequest request, Album album, User asker) =>
        album.Items.OrderBy(i => i.Uploaded).Select(i => ItemJson(request, album, i, asker)).ToList();

    public static object AlbumJson(HttpRequest request, Album album, User asker)
    {
        User owner = album.Owner;
        string ownerPicture = !string.IsNullOrEmpty(owner.PhotoPath) ? owner.PhotoPath
            : !string.IsNullOrEmpty(owner.Gender) ? owner.Gender.ToLowerInvariant()
            : "user";
        return new
        {
            AlbumID = album.Id,
            AlbumName = album.Name,
            AlbumCreatedBy = owner.Name,
            AlbumCreatedByUserID = owner.Id,
            AlbumCreatedGender = ownerPicture,
            AlbumDefaultImage = FileUrl(request, CoverFileName(album)),
            SharedUsersCount = album.Members.Count,
            AlbumItemsCount = album.Items.Count,
            AlbumItems = ItemsJson(request, album, asker),
            SharedUsers = album.Members.Select(m => new
            {
                UserId = m.Id,
                m.Name,
                m.Email,
                m.PhotoPath,
                CanDelete = asker != null && album.Owner == asker && m != owner
            }).ToList(),
            Position = 0
        };
    }

    public static object NotificationJson(HttpRequest request, Notification notification) =>
        new
        {
            NotificationID = notification.Id,
            notification.Message,
            NotificationDate = notification.Date,
            AlbumFirstPhotoPath = FileUrl(request, notification.PhotoFileName)
        };

    // A text reply: a JSON string, quotes included.
    public static IResult Text(string message) => Results.Json(message);

    // The posted form fields (application/x-www-form-urlencoded), or none.
    public static async Task<IFormCollection> Form(HttpRequest request) =>
        request.HasFormContentType ? await request.ReadFormAsync() : FormCollection.Empty;
}
