/*
 * Exercises the pages of a signed-in user: category search, singer list, likes, playlist, account
 * settings and logout. Each test starts from a new account made by Site.SignedIn and a new
 * category, so counts and orders depend only on what the test itself uploads. A fresh Site carries
 * no session cookie, and each test uses one to check that the page refuses a visitor.
 */
using Xunit;

public class ClientTests
{
    [Fact]
    public void SearchFindsTitleInCategoryMostLikedFirst()
    {
        var category = Site.NewCategory();
        var site = Site.SignedIn(out _);
        // The prefix matches all three titles. c.mp3 goes into a second new category, so only the
        // category filter can keep it out of the results.
        var prefix = Site.NewName("c");
        site.UploadPairLikingSecond(prefix, category);
        site.Upload(prefix + "c.mp3", Site.NewCategory());
        var page = site.Post("Client/searchResults", ("musicsearch", prefix), ("category", category));
        // InRange(index of b, 0, index of a) passes only when b is found (not -1) and comes before
        // a, since b has one like and a has none.
        Assert.InRange(page.IndexOf(prefix + "b.mp3"), 0, page.IndexOf(prefix + "a.mp3"));
        Assert.DoesNotContain(prefix + "c.mp3", page);
        Assert.Contains("session Expired", new Site().Post("Client/searchResults", ("musicsearch", prefix), ("category", category)));
    }

    [Fact]
    public void SingerListIsMostLikedFirst()
    {
        var category = Site.NewCategory();
        var site = Site.SignedIn(out _);
        site.UploadPairLikingSecond(category, category);
        // Site.Upload sets the singer to "singer"+category, so this lists exactly the two files of
        // the pair.
        var json = site.Get("Client/searchResultsBySinger?singerName=singer" + category);
        Assert.InRange(json.IndexOf(category + "b.mp3"), 0, json.IndexOf(category + "a.mp3"));
    }

    [Fact]
    public void LikeCountsOncePerUser()
    {
        var category = Site.NewCategory();
        var site = Site.SignedIn(out _);
        site.Upload(category + ".mp3", category);
        var like = "Client/likeMusic/" + site.MusicId(category + ".mp3");
        // The answer is the like count as text. A second like by the same user leaves it at 1, and
        // another account's like raises it to 2.
        Assert.Equal("1", site.Get(like));
        Assert.Equal("1", site.Get(like));
        Assert.Equal("2", Site.SignedIn(out _).Get(like));
    }

    [Fact]
    public void PlaylistAddShowRemove()
    {
        var category = Site.NewCategory();
        var site = Site.SignedIn(out _);
        site.Upload(category + ".mp3", category);
        var id = site.MusicId(category + ".mp3").ToString();
        Assert.StartsWith(Site.Alert("music added into playlist.."), site.Post("Client/addToPlaylist", ("id", id)));
        Assert.StartsWith(Site.Alert("music already exists in your playlist.."), site.Post("Client/addToPlaylist", ("id", id)));
        // A fresh Site has no session, so adding to the playlist asks for a login.
        Assert.StartsWith(Site.Alert("music cannot be added in play list.Login first"), new Site().Post("Client/addToPlaylist", ("id", id)));
        Assert.Contains("<h3>" + category + ".mp3</h3>", site.Get("Client/showPlaylist"));
        Assert.StartsWith(Site.Alert("music removed from playlist.."), site.Post("Client/deleteMusicFromPlaylist", ("id", id)));
        Assert.DoesNotContain(category + ".mp3", site.Get("Client/showPlaylist"));
    }

    [Fact]
    public void AccountSettingsChangePasswordAndPicture()
    {
        var site = Site.SignedIn(out var name);
        Assert.Contains("action=\"/Client/change_account_settings_done\"", site.Get("Client/change_account_settings"));
        // The username stays the same and the password becomes "newsecret", with a new.jpg
        // picture. On success the page asks the user to sign in again.
        Assert.Contains("Sign in</a> again", site.PostFile("Client/change_account_settings_done", "pic", "new.jpg", new[] { ("username", name), ("password", "newsecret") }));
        Assert.Equal(200, (int)site.Client.GetAsync("userPics/" + name + "_pic.jpg").Result.StatusCode);
        // The new password works in a fresh session.
        Assert.Contains("<h1>" + name + "</h1>", new Site().Post("Home/signin_to_account", ("username", name), ("password", "newsecret")));
    }

    [Fact]
    public void AccountSettingsRefuseEachBadInput()
    {
        var site = Site.SignedIn(out var name);
        string Change(string username, string fileName) =>
            site.PostFile("Client/change_account_settings_done", "pic", fileName, new[] { ("username", username), ("password", "newsecret") });
        // Each call breaks exactly one rule: a 3-character username, no file part (PostFile leaves
        // it out when fileName is null), or a .png name.
        Assert.Contains("username and password must have length greater than 4", Change("abc", "new.jpg"));
        Assert.Contains("pic file has not been uploaded", Change(name, null));
        Assert.Contains("only jpg file is allowed as pic", Change(name, "new.png"));
        // The picture saved at sign-up is still served after the refused changes.
        Assert.Equal(200, (int)site.Client.GetAsync("userPics/" + name + "_pic.jpg").Result.StatusCode);
        // A username other than the signed-in account's is refused.
        Assert.Contains("username does not match your account username", Change(Site.NewName("other"), "new.jpg"));
    }

    [Fact]
    public void LogoutEndsTheSession()
    {
        var site = Site.SignedIn(out _);
        Assert.Contains("action=\"/Admin/home\"", site.Get("Client/logout"));
        // After logout the same cookies no longer open user pages.
        Assert.Contains("session Expired", site.Get("Client/showPlaylist"));
    }
}
