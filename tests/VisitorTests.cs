using Xunit;

[Collection("site")]
public class VisitorTests
{
    readonly Site site;
    public VisitorTests(Site site) { this.site = site; }

    [Fact]
    public void HomeTitleAndFooterComeFromTheSettings()
    {
        site.Sql("update Install set wzname='小站', wzurl='http://site.test/', wzltname='论坛', wzlturl='http://bbs.test/', zzemail='me@site.test', zzqq='12345'");
        string page = new Browser(site).Get("Default.aspx");
        Assert.Contains("小站[DTT V2.0]", page);
        Assert.Contains("href=\"http://site.test/\"", page);
        Assert.Matches("href=\"http://bbs.test/\">论坛</a>", page);
        Assert.Contains(">me@site.test<", page);
        Assert.Contains(">12345<", page);
    }
}
