/*
 * Exercises the visitor pages through the shared site: the home page with its settings and three
 * top-five lists, the paged gallery, the photo page with its view counter and comments, comment
 * posting with IP masking, HTML encoding of visitor text, and submitting a photo. Tests seed rows
 * through site.Sql or a visitor browser, then read lists out of the HTML with Links and compare
 * them with database values.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class VisitorTests
{
    readonly Site site;
    public VisitorTests(Site site) { this.site = site; }

    /// <summary>
    /// Takes the HTML after the element whose id ends in "_" plus the list name, up to the first
    /// closing table tag, and joins the photo ids of its detail links in page order; two links to
    /// ids 12 and 11 give "12,11", and a missing list gives an empty string.
    /// </summary>
    static string Links(string page, string list)
    {
        string html = Regex.Match(page, "id=\"\\w*_" + list + "\"(.*?)</table>", RegexOptions.Singleline).Groups[1].Value;
        return string.Join(",", Regex.Matches(html, "ddt_xx.aspx\\?id=(\\d+)'").Select(m => m.Groups[1].Value));
    }

    void AddPhotos(int count)
    {
        // The recursive CTE counts 1 up to count and inserts one placeholder row per step; its
        // anchor always yields 1, so a count of 0 or less still inserts one row.
        site.Sql($"with recursive n(i) as (select 1 union all select i+1 from n where i<{count}) insert into img(imgname,name,bz,ip) select 'x.gif','x','','' from n");
    }

    [Fact]
    public void HomeShowsTheSettingsAndTheNewestMostViewedAndMostCommentedFive()
    {
        // Six extra rows ensure every top-five list on the home page can be filled.
        AddPhotos(6);
        string viewed = site.Sql("select max(myid) from img");
        // Raising one photo's dj and pl above every other row puts it first in both the
        // most-viewed and the most-commented list.
        site.Sql($"update img set dj=(select max(dj) from img)+1, pl=(select max(pl) from img)+1 where myid={viewed}");
        // Submitted after the raised photo, so the newest list must start with a different id.
        new Browser(site).Submit("最新", "");
        string newest = site.Sql("select max(myid) from img");
        site.Sql("update Install set wzname='小站', wzurl='http://site.test/', wzltname='论坛', wzlturl='http://bbs.test/', zzemail='me@site.test', zzqq='12345'");

        string page = new Browser(site).Get("Default.aspx");
        Assert.Contains("小站[DTT V2.0]", page);
        Assert.Contains("href=\"http://site.test/\"", page);
        Assert.Contains("href=\"http://bbs.test/\">论坛</a>", page);
        Assert.Contains(">me@site.test<", page);
        Assert.Contains(">12345<", page);
        Assert.StartsWith(newest + ",", Links(page, "DataList2"));
        Assert.StartsWith(viewed + ",", Links(page, "DataList3"));
        Assert.StartsWith(viewed + ",", Links(page, "DataList4"));
        // Each of the three lists must hold exactly five photos.
        Assert.All(new[] { "DataList2", "DataList3", "DataList4" }, list => Assert.Equal(5, Links(page, list).Split(',').Length));
    }

    [Fact]
    public void GalleryListsTheNewestFirstFifteenAPage()
    {
        // Sixteen rows plus the submitted one give at least 17, so the gallery spans more than one
        // 15-photo page.
        AddPhotos(16);
        var browser = new Browser(site);
        browser.Submit("最新的", "");
        string page = browser.Get("gd.aspx");
        Assert.StartsWith(site.Sql("select max(myid) from img") + ",", Links(page, "DataList2"));
        Assert.Equal(15, Links(page, "DataList2").Split(',').Length);
        Assert.Equal(site.Sql("select count(*) from img"), browser.Text("Label3"));
        Assert.Equal("1", browser.Text("Label1"));
    }

    [Fact]
    public void GalleryPagesByNumberFirstAndLast()
    {
        AddPhotos(16);
        var browser = new Browser(site);
        // Page=False opens the final page and Page=True the first, as the label and link checks
        // below show.
        browser.Get("gd.aspx?Page=False");
        string last = browser.Text("Label2");
        Assert.Equal(last, browser.Text("Label1"));
        Assert.Null(browser.Href("HyperLink3"));
        // With a final page of 2, the previous link must end in Page=1.
        Assert.EndsWith("gd.aspx?Page=" + (int.Parse(last) - 1), browser.Href("HyperLink2"));
        Assert.Equal("?Page=" + last, browser.Href("HyperLink4"));

        browser.Get("gd.aspx?Page=True");
        Assert.Equal("1", browser.Text("Label1"));
        Assert.Null(browser.Href("HyperLink2"));
        Assert.EndsWith("gd.aspx?Page=2", browser.Href("HyperLink3"));

        browser.Get("gd.aspx?Page=2");
        Assert.Equal("2", browser.Text("Label1"));
        Assert.EndsWith("gd.aspx?Page=1", browser.Href("HyperLink2"));
        Assert.Equal("?Page=1", browser.Href("HyperLink1"));
    }

    [Fact]
    public void PhotoCountsItsViewsAndListsItsCommentsNewestFirst()
    {
        new Browser(site).Submit("小明", "我的照片");
        string id = site.Sql("select max(myid) from img");
        site.Sql($"insert into img_pl(imgid,name,nr,ip,time) values ({id},'甲','旧的','1.2.3.4','2020-01-01 00:00:00.000'),({id},'乙','新的','1.2.3.4','2021-01-01 00:00:00.000')");
        // The comments were inserted directly, which leaves the pl counter unchanged, so it is set
        // here to match.
        site.Sql($"update img set pl=2 where myid={id}");
        var browser = new Browser(site);
        // The page is opened twice; each view adds one to dj, so after two views the label and the
        // stored dj both read 2.
        browser.Get("ddt_xx.aspx?id=" + id);
        string page = browser.Get("ddt_xx.aspx?id=" + id);
        Assert.Equal("小明", browser.Text("Label1"));
        Assert.Contains("我的照片", page);
        Assert.Matches("src=\"image_photo/\\w+\\.gif\"", page);
        Assert.Equal("2", browser.Text("Label2"));
        Assert.Equal("2", site.Sql($"select dj from img where myid={id}"));
        Assert.Equal("2", browser.Text("Label5"));
        // The comment dated later must appear above the earlier one.
        Assert.True(page.IndexOf("新的") < page.IndexOf("旧的"));
    }

    [Fact]
    public void CommentIsStoredWithItsIpCountedAndShown()
    {
        new Browser(site).Submit("评论我", "");
        string id = site.Sql("select max(myid) from img");
        var browser = new Browser(site);
        browser.Get("ddt_xx.aspx?id=" + id);
        string answer = browser.PostBack("LinkButton3", "TextBox1", "小红", "TextBox2", "好看");
        Assert.Contains("alert('发表评论成功！');location='ddt_xx.aspx?id=" + id + "'", answer);
        Assert.Equal("小红|好看|127.0.0.1", site.Sql($"select name,nr,ip from img_pl where imgid={id}"));
        string page = browser.Get("ddt_xx.aspx?id=" + id);
        Assert.Equal("1", browser.Text("Label5"));
        Assert.Contains("小红 [127.0.0.*]", page);
    }

    [Fact]
    public void CommentIpIsMaskedWhereItHasDots()
    {
        new Browser(site).Submit("IP", "");
        string id = site.Sql("select max(myid) from img");
        site.Sql($"insert into img_pl(imgid,name,nr,ip) values ({id},'v4','',  '10.20.30.40'),({id},'v6','','::1')");
        string page = new Browser(site).Get("ddt_xx.aspx?id=" + id);
        Assert.Contains("v4 [10.20.30.*]", page);
        // An address without dots, such as ::1, is shown unmasked.
        Assert.Contains("v6 [::1]", page);
    }

    [Fact]
    public void NamesNotesAndCommentsAreShownHtmlEncoded()
    {
        new Browser(site).Submit("Tom & Jerry <3", "1 < 2 & 3");
        string id = site.Sql("select max(myid) from img");
        var browser = new Browser(site);
        browser.Get("ddt_xx.aspx?id=" + id);
        browser.PostBack("LinkButton3", "TextBox1", "A&B", "TextBox2", "x <= y");
        string page = browser.Get("ddt_xx.aspx?id=" + id);
        Assert.Contains("Tom &amp; Jerry &lt;3", page);
        Assert.Contains("1 &lt; 2 &amp; 3", page);
        Assert.Contains("A&amp;B", page);
        Assert.Contains("x &lt;= y", page);
        // Only the part after the title is searched, so raw text allowed in the title does not
        // fail the check.
        Assert.DoesNotContain("Jerry <3", page.Substring(page.IndexOf("</title>")));
    }

    [Fact]
    public void SubmittedPhotoIsSavedStoredAndListed()
    {
        var browser = new Browser(site);
        Assert.Contains("location='gd.aspx'", browser.Submit("新照片", "说明"));
        string file = site.Sql("select imgname from img where myid=(select max(myid) from img)");
        // The stored file name is expected to be 32 word characters plus the .gif extension.
        Assert.Matches("^\\w{32}\\.gif$", file);
        Assert.Equal("GIF89a", File.ReadAllText(Path.Combine(site.Root, "image_photo", file)));
        Assert.Equal("新照片|说明|127.0.0.1", site.Sql($"select name,bz,ip from img where imgname='{file}'"));
        Assert.Contains("id=" + site.Sql("select max(myid) from img") + "'", browser.Get("gd.aspx"));

        // The upload page shows the stored file when given its name, and Button2 is expected to
        // lead back to the home page.
        browser.Get("UploadPage.aspx?filename=" + file);
        Assert.Contains("src=\"image_photo/" + file + "\"", browser.Page);
        browser.PostBack("Button2");
        Assert.Equal("/Default.aspx", browser.PageUri.AbsolutePath);
    }
}
