using System.Net;
using System.Net.Http.Headers;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One visitor of the running site (run.sh test starts it): an HttpClient with its own cookies.
public class Site
{
    public static readonly string Url = Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8081/";
    public readonly HttpClient Client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(Url) };

    // the start of the page that a void action writes to show its message
    public static string Alert(string message) => "<script>alert('" + message + "')";

    // the admin's credentials, as the admin pages' forms send them
    public static readonly (string, string) AdminName = ("al.username", "admin"), AdminPassword = ("al.password", "admin123");

    public static string NewName(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 8);

    // a new account, signed in
    public static Site SignedIn(out string username)
    {
        var site = new Site();
        username = NewName("user");
        site.PostFile("Home/signup_to_account", "pic", "me.jpg", new[] { ("username", username), ("password", "secret1") });
        site.Post("Home/signin_to_account", ("username", username), ("password", "secret1"));
        return site;
    }

    public static string NewCategory()
    {
        var category = NewName("cat");
        new Site().Post("Admin/addcategory", ("musiccategory", category), AdminName, AdminPassword);
        return category;
    }

    public string Upload(string fileName, string category) =>
        PostFile("Home/upload_form_save", "upload-file", fileName, new[] { ("singer", "singer" + category), ("album", "album" + category), ("category", category) });

    // uploads <prefix>a.mp3 and <prefix>b.mp3 into the category, and likes the second
    public void UploadPairLikingSecond(string prefix, string category)
    {
        Upload(prefix + "a.mp3", category);
        Upload(prefix + "b.mp3", category);
        Get("Client/likeMusic/" + MusicId(prefix + "b.mp3"));
    }

    // the id of the music with this title in the search results
    public int MusicId(string title)
    {
        var page = Post("Home/searchResults", ("musicsearch", title));
        return int.Parse(System.Text.RegularExpressions.Regex.Match(page, "<h3>" + title + "</h3>.*?name=\"id\" value=\"(\\d+)\"", System.Text.RegularExpressions.RegexOptions.Singleline).Groups[1].Value);
    }

    public string Get(string path) => Client.GetStringAsync(path).Result;

    public string Post(string path, params (string, string)[] fields) =>
        Client.PostAsync(path, new FormUrlEncodedContent(fields.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2)))).Result.Content.ReadAsStringAsync().Result;

    // fields and one file, as a multipart form
    public string PostFile(string path, string fileField, string fileName, (string, string)[] fields)
    {
        var form = new MultipartFormDataContent();
        foreach (var f in fields) form.Add(new StringContent(f.Item2), f.Item1);
        if (fileName != null)
        {
            var file = new ByteArrayContent(new byte[] { 1, 2, 3, 4 });
            file.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
            form.Add(file, fileField, fileName);
        }
        return Client.PostAsync(path, form).Result.Content.ReadAsStringAsync().Result;
    }
}
