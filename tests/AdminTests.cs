/*
 * Drives the running site's admin pages over HTTP through Site, one fresh visitor per step. Admin
 * GET pages take the credentials in the query string, while admin form posts carry them as the
 * al.username and al.password fields in Site.AdminName and Site.AdminPassword. Bad or missing
 * credentials give either the "admin username or password is incorrect" alert or the welcome page,
 * which is recognised by its form posting to /Admin/home. All tests share one database, so each
 * one makes unique names with Site.NewName, and tests run one at a time because Site.cs turns off
 * test parallelization.
 */
using System.Text.RegularExpressions;
using Xunit;

public class AdminTests
{
    /// <summary>
    /// Query string for admin GET pages. ChangePasswordNeedsFiveEqualCharacters changes the
    /// password away from admin123 and sets it back at its end.
    /// </summary>
    const string Credentials = "?username=admin&password=admin123";

    [Fact]
    public void DashboardShowsMostLikedOrNoMusic()
    {
        var admin = new Site();
        // NewCategory names start with "cat", so this removes the music of every category the
        // tests made, leaving the dashboard with the empty message that the next assert expects.
        foreach (Match c in Regex.Matches(admin.Get("Admin/update_music_categories" + Credentials), "<option>(cat[^<]*)</option>"))
            admin.Post("Admin/deletemusicbasedoncategory", ("category", c.Groups[1].Value), Site.AdminName, Site.AdminPassword);
        Assert.Contains("Most liked music: no music exists", admin.Get("Admin/home" + Credentials));
        // Site.UploadPairLikingSecond gives <category>b.mp3 one like and <category>a.mp3 none, so
        // b is the file the dashboard must name as most liked.
        var category = Site.NewCategory();
        var site = Site.SignedIn(out var name);
        site.UploadPairLikingSecond(category, category);
        var page = admin.Get("Admin/home" + Credentials);
        Assert.Contains("Most liked music: " + category + "b.mp3", page);
        Assert.Contains("<li>" + name + " (enable)</li>", page);
        // A wrong password gives no error page but falls back to the welcome page.
        Assert.Contains("action=\"/Admin/home\"", admin.Get("Admin/home?username=admin&password=wrong"));
    }

    [Fact]
    public void ChartIsAPng()
    {
        var bytes = new Site().Client.GetByteArrayAsync("Admin/getChart").Result;
        // A PNG file starts with byte 0x89 followed by the ASCII letters PNG, so these four bytes
        // show the chart came back as PNG. The chart page is fetched here without any credentials.
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, bytes.Take(4));
    }

    [Fact]
    public void AddCategoryRefusesEmptyAndDuplicate()
    {
        var admin = new Site();
        var category = Site.NewName("cat");
        string Add(string name) => admin.Post("Admin/addcategory", ("musiccategory", name), Site.AdminName, Site.AdminPassword);
        // This post carries no al.* fields, so it is refused before the category name is looked
        // at.
        Assert.StartsWith(Site.Alert("admin username or password is incorrect"), admin.Post("Admin/addcategory", ("musiccategory", category)));
        Assert.StartsWith(Site.Alert("category added successfully"), Add(category));
        Assert.Contains("<option>" + category + "</option>", admin.Get("Admin/update_music_categories" + Credentials));
        // A repeated name and an empty name both get the same "not valid" answer.
        Assert.StartsWith(Site.Alert("category is not valid"), Add(category));
        Assert.StartsWith(Site.Alert("category is not valid"), Add(""));
    }

    /// <summary>
    /// Each row gives an admin delete action, the form field it reads, and the prefix that
    /// Site.Upload puts before the category: the singer is "singer"+category and the album is
    /// "album"+category, while the category itself has no prefix. Because the category is new, each
    /// row matches only the file uploaded in this test.
    /// </summary>
    [Theory]
    [InlineData("deletemusicbasedoncategory", "category", "")]
    [InlineData("deletemusicbasedonsinger", "singer", "singer")]
    [InlineData("deletemusicbasedonalbum", "album", "album")]
    public void DeleteMusicWithItsCommentsPlaylistAndLikes(string action, string field, string valuePrefix)
    {
        var category = Site.NewCategory();
        var site = Site.SignedIn(out _);
        site.Upload(category + ".mp3", category);
        var id = site.MusicId(category + ".mp3").ToString();
        // A comment, a playlist entry and a like are created so that the deletion has rows
        // depending on the music; the last asserts check that the playlist entry is gone with it.
        site.Post("Home/comment_text", ("id", id), ("comment_text", "nice"));
        site.Post("Client/addToPlaylist", ("id", id));
        site.Get("Client/likeMusic/" + id);
        Assert.StartsWith(Site.Alert("admin username or password is incorrect"), new Site().Post("Admin/" + action, (field, valuePrefix + category)));
        // The music is still in the playlist, so the refused request deleted nothing.
        Assert.Contains("<h3>" + category + ".mp3</h3>", site.Get("Client/showPlaylist"));
        // The message says "if existed" and would be given even if nothing matched, so the two
        // asserts that follow check that the file really left search and the playlist.
        Assert.StartsWith(Site.Alert("specified music deleted successfully if existed"), new Site().Post("Admin/" + action, (field, valuePrefix + category), Site.AdminName, Site.AdminPassword));
        Assert.DoesNotContain(category + ".mp3", site.Post("Home/searchResults", ("musicsearch", category)));
        Assert.DoesNotContain(category + ".mp3", site.Get("Client/showPlaylist"));
    }

    [Fact]
    public void DisabledUserCannotSignInUntilEnabled()
    {
        Site.SignedIn(out var name);
        var admin = new Site();
        // Each sign-in uses a fresh Site, so no cookie from an earlier sign-in carries over. The
        // password is the "secret1" that Site.SignedIn set.
        string SignIn() => new Site().Post("Home/signin_to_account", ("username", name), ("password", "secret1"));
        // Without credentials the account stays enabled, and the sign-in that follows proves it.
        Assert.StartsWith(Site.Alert("admin username or password is incorrect"), admin.Post("Admin/disableuseraccount", ("username", name)));
        Assert.Contains("<h1>" + name + "</h1>", SignIn());
        Assert.StartsWith(Site.Alert("user account is disabled now successfully if it was enabled"), admin.Post("Admin/disableuseraccount", ("username", name), Site.AdminName, Site.AdminPassword));
        Assert.Contains("you cannot login,username or password is incorrect", SignIn());
        // The disabled user must be offered in the select after "Enable"; the [^/]* part stops the
        // match from running past a closing tag.
        Assert.Matches("Enable <select[^>]*>[^/]*<option>" + name, admin.Get("Admin/disableorenableuser" + Credentials));
        Assert.StartsWith(Site.Alert("user account is enabled now successfully if it was disabled"), admin.Post("Admin/enableuseraccount", ("username", name), Site.AdminName, Site.AdminPassword));
        Assert.Contains("<h1>" + name + "</h1>", SignIn());
        // Enabling a name that has no account gives its own error, unlike the "if it was disabled"
        // answers.
        Assert.StartsWith(Site.Alert("user account is not enabled,Error: no such user exists"), admin.Post("Admin/enableuseraccount", ("username", Site.NewName("none")), Site.AdminName, Site.AdminPassword));
    }

    [Fact]
    public void ChangePasswordNeedsFiveEqualCharacters()
    {
        var admin = new Site();
        // The admin's name and current password go as plain username and password fields here, not
        // as the al.* fields.
        string Change(string password, string confirm, string current = "admin123") =>
            admin.Post("Admin/change_user_password", ("username", "admin"), ("password", current), ("newpassword", password), ("confirmnewpassword", confirm));
        Assert.Contains("name=\"confirmnewpassword\"", admin.Get("Admin/change_password" + Credentials));
        // "abcd" has 4 characters, one below the minimum of 5. The next call has 6 characters, but
        // the two fields differ in the last one. The expected text, "possword" included, must
        // match the site's message exactly.
        Assert.StartsWith(Site.Alert("possword must have length at least 5 and both fields must have same value"), Change("abcd", "abcd"));
        Assert.StartsWith(Site.Alert("possword must have length at least 5 and both fields must have same value"), Change("abcdef", "abcdeg"));
        // The new passwords are valid, so the refusal comes from the wrong current password.
        Assert.StartsWith(Site.Alert("admin username or password is incorrect"), Change("admin456", "admin456", "wrong12"));
        Assert.StartsWith(Site.Alert("admin password is changed successfully"), Change("admin456", "admin456"));
        Assert.Contains("Admin dashboard", admin.Get("Admin/home?username=admin&password=admin456"));
        Assert.DoesNotContain("Admin dashboard", admin.Get("Admin/home" + Credentials));
        // Restores admin123 so that Credentials and Site.AdminPassword work again for the tests
        // that follow.
        Change("admin123", "admin123", "admin456");
    }

    [Fact]
    public void LogoutReturnsToWelcomePage()
    {
        // Logging out without having signed in still gives the welcome page.
        Assert.Contains("action=\"/Admin/home\"", new Site().Get("Admin/logout"));
    }
}
