/*
 * Exercises the admin pages end to end through the shared site: login, the guard script every
 * admin page returns without a login, the photo list and detail page, deleting photos and
 * comments, editing settings, changing the password, logout and the upgrade page. Each test
 * creates its own data through a visitor browser or direct SQL, then checks the HTML answer and
 * the database through site.Sql, whose multi-column results come back joined with '|'. All tests
 * use one site and database, so tests that touch the password or settings set their starting
 * values or write them back.
 */
using System.IO;
using Xunit;

[Collection("site")]
public class AdminTests
{
    /// <summary>
    /// The exact script an admin page is expected to return when the request has no valid login;
    /// the tests match it inside pages and, wrapped in a script tag, as a whole answer.
    /// </summary>
    const string Guard = "alert('登陆超时或您还没有登陆!请重新登陆!');top.location='admin_login.aspx'";
    readonly Site site;
    public AdminTests(Site site) { this.site = site; }

    /// <summary>
    /// Returns a fresh browser already logged in with the password the other tests expect to be
    /// current.
    /// </summary>
    Browser Admin()
    {
        var browser = new Browser(site);
        browser.Login("admin");
        return browser;
    }

    // Where the browser ends after logging in with this password.
    string LastPath(string password)
    {
        var browser = new Browser(site);
        browser.Login(password);
        return browser.PageUri.AbsolutePath;
    }

    // A photo submitted by a visitor, with one comment; returns its myid.
    string PhotoWithComment(string name)
    {
        // A separate browser posts the photo, so the comment's recorded IP and the admin's session
        // stay apart; max(myid) is read right after submitting, which assumes no other row is
        // added in between.
        var visitor = new Browser(site);
        visitor.Submit(name, "说明" + name);
        string id = site.Sql("select max(myid) from img");
        visitor.Get("ddt_xx.aspx?id=" + id);
        visitor.PostBack("LinkButton3", "TextBox1", "路人", "TextBox2", "评论" + name);
        return id;
    }

    [Fact]
    public void LoginOpensTheListOnlyWithTheRightPassword()
    {
        var browser = Admin();
        Assert.Equal("/admin_Main.aspx", browser.PageUri.AbsolutePath);
        Assert.DoesNotContain(Guard, browser.Page);

        foreach (string wrong in new[] { "wrong", "" })
        {
            browser.Login(wrong);
            Assert.Equal("/admin_login.aspx", browser.PageUri.AbsolutePath);
            Assert.Contains(Guard, browser.Get("admin_Main.aspx"));
        }
    }

    [Fact]
    public void AdminPagesAnswerWithTheGuardAndDoNothingWithoutALogin()
    {
        // The photo and its one comment give the delete pages real ids, so a page that ignored the
        // guard would visibly change the data.
        string id = PhotoWithComment("守卫");
        string comment = site.Sql($"select id from img_pl where imgid={id}");
        var browser = new Browser(site);
        // This browser carries only the admin cookie set by hand, with no login, and must get the
        // same guard as a browser with no cookie at all.
        var stale = new Browser(site);
        stale.Cookies.Add(site.Url, new System.Net.Cookie("DttAdminCookies", "Yes"));
        foreach (string page in new[] { "admin_Main.aspx", "admin_jb.aspx", "admin_pwd.aspx", "Admin_Main_xx.aspx?id=" + id,
            $"Del_plok.aspx?id={comment}&XXID={id}&PLS=1", $"Del_dtt.aspx?id={id}&name=x" })
        {
            Assert.Equal("<script>" + Guard + ";</script>", browser.Get(page));
            Assert.Equal("<script>" + Guard + ";</script>", stale.Get(page));
        }
        // pl still 1 and one comment row still present shows that neither delete page acted before
        // answering with the guard.
        Assert.Equal("1|1", site.Sql($"select pl, (select count(*) from img_pl where imgid={id}) from img where myid={id}"));
    }

    [Fact]
    public void ListShowsPhotosNewestFirstWithTheirLinks()
    {
        string id = PhotoWithComment("管理列表");
        string file = site.Sql($"select imgname from img where myid={id}");
        var browser = Admin();
        string page = browser.Page;
        // The trailing quote stops an id from matching the start of a longer one, so id 12 cannot
        // match a link to 123; the newest photo must come before the one just below it.
        Assert.True(page.IndexOf("Admin_Main_xx.aspx?id=" + id + "'") < page.IndexOf("Admin_Main_xx.aspx?id="  + (int.Parse(id) - 1) + "'"));
        Assert.Contains($"Del_dtt.aspx?id={id}&name={file}", page);
        Assert.Contains("href=\"admin_jb.aspx\"", page);
        Assert.Contains("href=\"admin_pwd.aspx\"", page);
        Assert.Contains("href=\"admin_tc.aspx\"", page);

        // Page=False is expected to land on the final page, so the current page label equals the
        // page count label and Label3 holds the total row count.
        browser.Get("admin_Main.aspx?Page=False");
        Assert.Equal(browser.Text("Label2"), browser.Text("Label1"));
        Assert.Equal(site.Sql("select count(*) from img"), browser.Text("Label3"));
        Assert.Null(browser.Href("HyperLink2"));
        Assert.Equal("?Page=1", browser.Href("HyperLink3"));
    }

    [Fact]
    public void PhotoShowsItsDetailsAndCommentDeleteLinks()
    {
        // The ampersand in the name checks that the name, note and comment are all HTML-encoded on
        // the admin page.
        string id = PhotoWithComment("管理 & 详情");
        string comment = site.Sql($"select id from img_pl where imgid={id}");
        var browser = Admin();
        string page = browser.Get("Admin_Main_xx.aspx?id=" + id);
        Assert.Equal("管理 &amp; 详情", browser.Text("Label1"));
        Assert.Equal("1", browser.Text("Label5"));
        // The loopback address is the IP the visitor's browser was recorded with.
        Assert.Equal("127.0.0.1", browser.Text("Label6"));
        Assert.Contains("说明管理 &amp; 详情", page);
        Assert.Contains("评论管理 &amp; 详情", page);
        Assert.Contains($"Del_plok.aspx?id={comment}&XXID={id}&PLS=1", page);
    }

    [Fact]
    public void DeletingAPhotoRemovesItsFileRowAndComments()
    {
        string id = PhotoWithComment("删除我");
        string file = site.Sql($"select imgname from img where myid={id}");
        Assert.True(File.Exists(Path.Combine(site.Root, "image_photo", file)));
        // The name parameter carries the stored file name, and the page is expected to delete the
        // file on disk as well as the rows.
        string answer = Admin().Get($"Del_dtt.aspx?id={id}&name={file}");
        Assert.Contains("alert('删除成功!');top.location='admin_main.aspx'", answer);
        Assert.False(File.Exists(Path.Combine(site.Root, "image_photo", file)));
        // Both counts must be 0: the photo row and all its comments are gone.
        Assert.Equal("0|0", site.Sql($"select (select count(*) from img where myid={id}), (select count(*) from img_pl where imgid={id})"));
    }

    [Fact]
    public void DeletingACommentCountsItDown()
    {
        string id = PhotoWithComment("删评论");
        string comment = site.Sql($"select id from img_pl where imgid={id}");
        string answer = Admin().Get($"Del_plok.aspx?id={comment}&XXID={id}&PLS=1");
        Assert.Contains($"top.location='Admin_Main_xx.aspx?id={id}'", answer);
        // The photo's pl counter must drop to 0 together with the comment row, not just the row.
        Assert.Equal("0|0", site.Sql($"select pl, (select count(*) from img_pl where imgid={id}) from img where myid={id}"));
    }

    [Fact]
    public void SettingsAreShownEmptiedAndStored()
    {
        // Set first so the page has a known value to show regardless of what earlier tests stored.
        site.Sql("update Install set wzname='旧站名'");
        var browser = Admin();
        browser.Get("admin_jb.aspx");
        Assert.Contains("value=\"旧站名\"", browser.Page);
        // Button1 is expected to empty the form fields without storing anything.
        browser.PostBack("Button1");
        Assert.DoesNotContain("value=\"旧站名\"", browser.Page);
        string answer = browser.PostBack("Button2", "TextBox1", "新站名", "TextBox2", "http://new.test/", "TextBox3", "新论坛",
            "TextBox4", "http://newbbs.test/", "TextBox5", "new@site.test", "TextBox6", "54321");
        Assert.Contains("alert('修改基本资料成功!')", answer);
        // A new browser without a login reads the home page, proving the values were stored and
        // not only kept in the admin session.
        string home = new Browser(site).Get("Default.aspx");
        Assert.Contains("新站名[DTT V2.0]", home);
        Assert.Contains("href=\"http://newbbs.test/\">新论坛</a>", home);
        Assert.Contains(">new@site.test<", home);
    }

    [Fact]
    public void PasswordChangesOnlyWithTheRightOldOne()
    {
        var browser = Admin();
        browser.Get("admin_pwd.aspx");
        // A wrong old password must be refused before the right one is tried, so only the second
        // postback changes anything.
        Assert.Contains("alert('原密码输入错误请重新输入!!')", browser.PostBack("LinkButton1", "TextBox1", "wrong", "TextBox3", "secret"));
        Assert.Contains("alert('修改密码成功!请重新登陆!')", browser.PostBack("LinkButton1", "TextBox1", "admin", "TextBox3", "secret"));
        // A successful change also ends the session, so the same browser is guarded again.
        Assert.Contains(Guard, browser.Get("admin_Main.aspx"));
        Assert.Equal("/admin_login.aspx", LastPath("admin"));
        Assert.Equal("/admin_Main.aspx", LastPath("secret"));
        // Writes a fixed stored hash back so the other tests, which log in through Admin(), are
        // unaffected by the change made here.
        site.Sql("update admin set pwd='21232f297a57a5a743894a0e4a801fc3'");
    }

    [Fact]
    public void LogoutMakesTheAdminPagesRefuse()
    {
        var browser = Admin();
        Assert.Contains("alert('退出登陆成功!');top.location='admin_login.aspx'", browser.Get("admin_tc.aspx"));
        Assert.Contains(Guard, browser.Get("admin_Main.aspx"));
    }

    [Fact]
    public void UpgradeHashesAPlainStoredPassword()
    {
        // A plain-text stored password is not accepted by the login, as the next line checks.
        site.Sql("update admin set pwd='admin'");
        Assert.Equal("/admin_login.aspx", LastPath("admin"));
        var browser = new Browser(site);
        browser.Get("UPData.aspx");
        browser.PostBack("LinkButton1");
        // After the upgrade the button is expected to lose its link and show the success text
        // instead.
        Assert.Null(browser.Href("LinkButton1"));
        Assert.Equal("升级成功~~请删除本文件~~", browser.Text("LinkButton1"));
        Assert.Equal("/admin_Main.aspx", LastPath("admin"));
        // Running the upgrade a second time must leave the login working, so an already hashed
        // password is not hashed again.
        browser.Get("UPData.aspx");
        browser.PostBack("LinkButton1");
        Assert.Equal("/admin_Main.aspx", LastPath("admin"));
    }
}
