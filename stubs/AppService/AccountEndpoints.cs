// Stand-in for the REST service's accounts: /Token and api/Account/*.
namespace AppService;

public static class AccountEndpoints
{
    public static void Map(WebApplication app, Store store)
    {
        app.MapPost("/Token", async (HttpRequest request) =>
        {
            IFormCollection form = await Store.Form(request);
            string grantType = form["grant_type"];
            string password = form["password"];
            lock (store.Gate)
            {
                User user = store.UserByEmail(form["username"]);
                if (grantType == "password" && user != null && user.Password != null && user.Password == password)
                    return Results.Json(Store.TokenJson(user, false));
                return Results.Json(new { error = "invalid_grant", error_description = "The user name or password is incorrect." }, statusCode: 400);
            }
        });

        app.MapPost("/api/Account/CheckUserAccount", async (HttpRequest request) =>
        {
            IFormCollection form = await Store.Form(request);
            lock (store.Gate)
            {
                User user = store.UserByEmail(form["Email"]);
                if (user == null)
                    return Store.Text("User is not resistered");
                if (SameProvider(user, form["LoginProvider"]))
                    return Store.Text("User is already exists");
                return Results.Json(new { Message = "You already registered with " + user.LoginProvider });
            }
        });

        app.MapPost("/api/Account/AddUserProfile", async (HttpRequest request) =>
        {
            IFormCollection form = await Store.Form(request);
            string email = form["Email"];
            string password = form["Password"];
            string confirm = form["ConfirmPassword"];
            if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(password) || password != confirm)
                return Store.Text("Please enter valid details");
            lock (store.Gate)
            {
                User known = store.UserByEmail(email);
                if (known != null)
                    return Store.Text("You already registered with " + known.LoginProvider);
                User user = store.AddUser(email, password, "Direct", email.Split('@')[0], null, null);
                return Results.Json(Store.TokenJson(user, true));
            }
        });

        app.MapPost("/api/Account/ForgotUserPassword", async (HttpRequest request) =>
        {
            IFormCollection form = await Store.Form(request);
            lock (store.Gate)
            {
                if (store.UserByEmail(form["Email"]) != null)
                    return Store.Text("Password Sent to your registered email address");
                return Store.Text("Please provide valid Email address");
            }
        });

        app.MapPost("/api/Account/RegisterAndLoginExternalUser", async (HttpRequest request) =>
        {
            IFormCollection form = await Store.Form(request);
            string email = form["Email"];
            if (string.IsNullOrEmpty(email))
                return Store.Text("Please enter valid details");
            lock (store.Gate)
            {
                User user = store.UserByEmail(email);
                if (user == null)
                    user = store.AddUser(email, null, form["LoginProvider"], form["Name"], form["Gender"], form["PhotoPath"]);
                else if (!SameProvider(user, form["LoginProvider"]))
                    return Results.Json(new { Message = "You already registered with " + user.LoginProvider });
                return Results.Json(Store.TokenJson(user, false));
            }
        });

        app.MapPost("/api/Account/GetUserProfilePost", async (HttpRequest request) =>
        {
            IFormCollection form = await Store.Form(request);
            lock (store.Gate)
            {
                User user = store.UserByEmail(form["Email"]);
                if (user == null)
                    return Results.Json(new { });
                user.DeviceID = form["DeviceID"];
                user.DeviceOS = form["DeviceOS"];
                return Results.Json(Store.UserJson(user));
            }
        });

        app.MapPost("/api/Account/UpdateUserProfile", async (HttpRequest request) =>
        {
            IFormCollection form = await Store.Form(request);
            string name = form["Name"];
            lock (store.Gate)
            {
                User user = store.UserByEmail(form["Email"]);
                if (user == null || string.IsNullOrWhiteSpace(name))
                    return Store.Text("Please enter valid details");
                user.Name = name;
                return Store.Text("Profile updated successfully");
            }
        });
    }

    static bool SameProvider(User user, string provider) =>
        string.Equals(user.LoginProvider, provider, StringComparison.OrdinalIgnoreCase);
}
