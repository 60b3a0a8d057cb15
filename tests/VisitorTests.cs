/*
 * Covers what a visitor can do before or while signing in: sign-up and its checks, sign-in,
 * uploading, searching with comments, and the slider pages. Every account, category and title
 * comes from Site.NewName, so repeated runs against the same database do not collide. Each refusal
 * test sends requests that break one rule at a time and expects the matching alert.
 */
using Xunit;

public class VisitorTests
{
    [Fact]
    public void SignUpThenUsernameIsTaken()
    {
        var name = Site.NewName("user");
        var site = new Site();
        Assert.StartsWith(Site.Alert("your account has been created successfully"),
            site.PostFile("Home/signup_to_account", "pic", "me.jpg", new[] { ("username", name), ("password", "secret1"), ("dob", "2000-01-01") }));
        // After sign-up the name counts as taken ("true"); WelcomeTests expects "false" for a free
        // name.
        Assert.Equal("true", site.Get("Home/checkUsernameForSignup?name=" + name));
        // The picture is stored as userPics/<name>_pic.jpg.
        Assert.Equal(200, (int)site.Client.GetAsync("userPics/" + name + "_pic.jpg").Result.StatusCode);
    }

    [Fact]
    public void SignUpRefusesEachBadInput()
    {
        var site = new Site();
        var name = Site.NewName("user");
        string SignUp(string username, string fileName, string dob = "") =>
            site.PostFile("Home/signup_to_account", "pic", fileName, new[] { ("username", username), ("password", "secret1"), ("dob", dob) });
        // "abcd" has 4 characters, one below the minimum of 5.
        Assert.StartsWith(Site.Alert("username and password must have length >= 5"), SignUp("abcd", "me.jpg"));
        // A birth date two days ahead, in yyyy-MM-dd form, is refused.
        Assert.StartsWith(Site.Alert("date of birth is not valid"), SignUp(name, "me.jpg", DateTime.Now.AddDays(2).ToString("yyyy-MM-dd")));
        Assert.StartsWith(Site.Alert("pic file has not been uploaded"), SignUp(name, null));
        Assert.StartsWith(Site.Alert("only jpg file is allowed as pic"), SignUp(name, "me.png"));
        Site.SignedIn(out var taken);
        Assert.StartsWith(Site.Alert("account has not been created,username must be unique"), SignUp(taken, "me.jpg"));
    }

    [Fact]
    public void SignInShowsTheUserPage()
    {
        var category = Site.NewCategory();
        var response = Site.SignedIn(out var name).Client.GetAsync("Home/signin").Result;
        var page = response.Content.ReadAsStringAsync().Result;
        // HttpClient follows redirects, so RequestUri is the final address. The password must not
        // show up in its query.
        Assert.DoesNotContain("secret1", response.RequestMessage!.RequestUri!.Query);
        Assert.Contains("<h1>" + name + "</h1>", page);
        Assert.Contains("/userPics/" + name + "_pic.jpg", page);
        // The category made before signing in appears among the user page's options.
        Assert.Contains("<option>" + category + "</option>", page);
    }

    [Fact]
    public void SignInFailuresShowTheirMessage()
    {
        var site = new Site();
        Site.SignedIn(out var name);
        // A 7-character wrong password and a 3-character password give different messages. This
        // Site itself never signed in.
        Assert.Contains("you cannot login,username or password is incorrect", site.Post("Home/signin_to_account", ("username", name), ("password", "wrong12")));
        Assert.Contains("fill the fields correctly", site.Post("Home/signin_to_account", ("username", name), ("password", "abc")));
    }

    [Fact]
    public void UploadedMusicIsFoundAndPlayable()
    {
        var category = Site.NewCategory();
        var site = Site.SignedIn(out _);
        Assert.Contains("name=\"upload-file\"", site.Post("Home/upload"));
        var title = Site.NewName("up") + ".mp3";
        Assert.StartsWith(Site.Alert("music file has been uploaded successfully"), site.Upload(title, category));
        var id = site.MusicId(title);
        // The file is served at UploadedMusic/<id>_<title> with the same 4 bytes that PostFile
        // sent.
        Assert.Equal(new byte[] { 1, 2, 3, 4 }, site.Client.GetByteArrayAsync("UploadedMusic/" + id + "_" + title).Result);
        Assert.Contains(title, site.Get("Home/AutocompleteValuesForSearch"));
    }

    [Fact]
    public void UploadRefusesEachBadInput()
    {
        var visitor = new Site();
        // A visitor without a session is asked to sign in, and saving an upload reports an expired
        // session whatever its category.
        Assert.Contains("signin first to upload music", visitor.Post("Home/upload"));
        Assert.StartsWith(Site.Alert("session expired..."), visitor.Upload("a.mp3", "pop"));
        var site = Site.SignedIn(out _);
        var category = Site.NewCategory();
        // Only the singer is empty here; the category exists.
        Assert.StartsWith(Site.Alert("fill the fields properly.."), site.PostFile("Home/upload_form_save", "upload-file", "a.mp3", new[] { ("singer", ""), ("album", "x"), ("category", category) }));
        // A category that does not exist is refused.
        Assert.StartsWith(Site.Alert("ERROR music of specified category cannot be uploaded..."), site.Upload("a.mp3", Site.NewName("none")));
        Assert.StartsWith(Site.Alert("ERROR only mp3 files can be uploaded..."), site.Upload("a.wav", category));
    }

    [Fact]
    public void SearchListsMostLikedFirstWithComments()
    {
        var category = Site.NewCategory();
        var site = Site.SignedIn(out _);
        var prefix = Site.NewName("s");
        site.UploadPairLikingSecond(prefix, category);
        // The comment comes from a fresh Site, so commenting does not need a signed-in session.
        Assert.StartsWith(Site.Alert("comment is saved successfully.."), new Site().Post("Home/comment_text", ("id", site.MusicId(prefix + "a.mp3").ToString()), ("comment_text", "nice " + prefix)));
        var page = new Site().Post("Home/searchResults", ("musicsearch", prefix));
        Assert.InRange(page.IndexOf(prefix + "b.mp3"), 0, page.IndexOf(prefix + "a.mp3"));
        Assert.Contains("<li>nice " + prefix + "</li>", page);
        // An empty search shows no music entries.
        Assert.DoesNotContain("<h3>", new Site().Post("Home/searchResults", ("musicsearch", "")));
    }

    [Fact]
    public void SliderPagesRender()
    {
        var site = new Site();
        // Each slider page renders for a visitor without a session.
        Assert.Contains("Share your music", site.Get("Slider/page_slider"));
        Assert.Contains("href=\"/Home/signin\"", site.Get("Slider/login"));
        Assert.Contains("action=\"/Home/upload_form_save\"", site.Get("Slider/uploadForm"));
    }
}
