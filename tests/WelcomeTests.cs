/*
 * Checks that the welcome page renders with its search and admin forms, and that the username
 * check answers "false" for an unused name.
 */
using Xunit;

public class WelcomeTests
{
    [Fact]
    public void WelcomePageRendersThroughNinject()
    {
        var page = new Site().Get("");
        Assert.Contains("action=\"/Home/searchResults\"", page);
        Assert.Contains("action=\"/Admin/home\"", page);
    }

    [Fact]
    public void UsernameCheckReachesTheDatabase()
    {
        Assert.Equal("false", new Site().Get("Home/checkUsernameForSignup?name=admin-free-name"));
    }
}
