using Xunit;

// SymeVio: the native bridge's static calls, typed as clicks.
public class SymeVioTests
{
    [Fact]
    public void OpensAWebViewAndSelectsAPhotoOfTheGivenSize()
    {
        string log = Play.Lines("click SymeVio.SymeVio OpenWebView http://localhost/notice", "click SymeVio.SymeVio SelectPhoto 200 100");
        Assert.Contains("[SymeVio] Open URL : http://localhost/notice", log);
        Assert.Contains("[SymeVio]Select Photo : 200,100", log);
    }
}
