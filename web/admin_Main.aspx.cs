/*
 * Lists every img record, newest addtime first, for a logged-in admin, fifteen per page through a
 * PagedDataSource bound to DataList2. The Page query value picks the one-based page shown. The
 * labels show the current page, total rows and page count, and four hyperlinks give previous,
 * first, next and last navigation.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

public partial class admin_Main : System.Web.UI.Page
{
    OleDbConnection conn = ConnDb.CreateConnection();
    protected void Page_Load(object sender, EventArgs e)
    {
        YZ();
        OleDbDataAdapter da = new OleDbDataAdapter("select * from img order by addtime desc", conn);
        DataSet ds = new DataSet();
        da.Fill(ds);
        PagedDataSource page = new PagedDataSource();
        page.DataSource = ds.Tables[0].DefaultView;
        page.AllowPaging = true;
        page.PageSize = 15;
        int currentPageIndex;
        // Page=False means the last page, and Page=True or no value means page 1. Any other value
        // goes through Convert.ToInt32, which throws on non-numeric text. With 40 rows, PageCount
        // is 3, so Page=False shows page 3.
        if (Request.QueryString["Page"] == "False")
        {
            currentPageIndex = page.PageCount;

        }
        else if (Request.QueryString["Page"] == "True")
        {
            currentPageIndex = 1;

        }
        else if (Request.QueryString["Page"] != null)
        {
            currentPageIndex = Convert.ToInt32(Request.QueryString["Page"]);

        }
        else
        {
            currentPageIndex = 1;

        }
        // PagedDataSource counts pages from zero, so page 3 becomes index 2. IsFirstPage and
        // IsLastPage below depend on this index.
        page.CurrentPageIndex = currentPageIndex - 1;
        Label1.Text = currentPageIndex.ToString();
        Label3.Text = ds.Tables[0].Rows.Count.ToString();
        Label2.Text = page.PageCount.ToString();
        if (!page.IsFirstPage)
        {
            // The previous and next links get a URL only when such a page exists, and they carry
            // the one-based page number.
            HyperLink1.NavigateUrl = Request.CurrentExecutionFilePath + "?Page=" + Convert.ToString(currentPageIndex - 1);
        }
        this.HyperLink3.NavigateUrl = "?Page=1";
        if (!page.IsLastPage)
        {
            HyperLink2.NavigateUrl = Request.CurrentExecutionFilePath + "?Page=" + Convert.ToString(currentPageIndex + 1);
        }
        this.HyperLink4.NavigateUrl = "?Page=" + page.PageCount.ToString();
        conn.Close();

        DataList2.DataSource = page;
        DataList2.DataBind();
    }

    void YZ()
    {
        if (Request.Cookies["DttAdminCookies"] == null || Request.Cookies["DttAdminCookies"].Value == "" || Request.Cookies["DttAdminCookies"].Value == "No" || Session["DttAdminCookies"] == null)
        {
            Response.Cookies["DttAdminCookies"].Value = "No";
            Response.Write("<script>alert('登陆超时或您还没有登陆!请重新登陆!');top.location='admin_login.aspx';</script>");
            Response.End();
        }
        
    }
}
