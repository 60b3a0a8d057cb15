using System.Net;
using System.Net.Http.Headers;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One visitor of the running site (run.sh test starts it): an HttpClient with its own cookies.
public class Site
{
    public static readonly string Url = Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8081/";
    public readonly HttpClient Client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(Url) };

    public static string NewName(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 8);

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
