/*
 * Lists every image row, newest first, in a DataList with 15 rows per page, chosen by the Page
 * query value. It also sets the browser title from the Install table. Page_Load runs the paging
 * query before the title query. Both use the one connection field.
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
using System.Web.SessionState;

public partial class GalleryPage : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        DQ();
        webtitle();
    }
     private void webtitle()
    {
        OleDbCommand cmd = new OleDbCommand("select * from Install", conn);
        conn.Open();
        OleDbDataReader dr = cmd.ExecuteReader();
        // Only the first Install row is read, and its wzname column becomes the title prefix.
        dr.Read();
        Title = dr["wzname"].ToString() + "[DTT V2.0]";
        dr.Close();
        conn.Close();
    }
    OleDbConnection conn = ConnDb.CreateConnection();
    private void DQ()
    {
        OleDbDataAdapter myda = new OleDbDataAdapter("select * from img order by addtime desc", conn);
        DataSet myds = new DataSet();
        // Fill opens and closes the connection itself when it is closed, so DQ needs no Open.
        myda.Fill(myds);
        PagedDataSource myPDS = new PagedDataSource();
        myPDS.DataSource = myds.Tables[0].DefaultView;
        myPDS.AllowPaging = true;
        myPDS.PageSize = 15;
        int cPage;
        // Page=False selects the last page and Page=True the first. Any other value must parse as
        // an integer or Convert throws, and a missing value means page 1. With 31 rows PageCount
        // is 3, so False gives cPage 3 and CurrentPageIndex 2.
        if (Request.QueryString["Page"] == "False")
            cPage = myPDS.PageCount;
        else
            if (Request.QueryString["Page"] == "True")
                cPage = 1;
            else
                if (Request.QueryString["Page"] != null)
                    cPage = Convert.ToInt32(Request.QueryString["Page"]);
                else
                    cPage = 1;
        myPDS.CurrentPageIndex = cPage - 1;
        Label1.Text = cPage.ToString();
        Label3.Text = myds.Tables[0].Rows.Count.ToString();
        Label2.Text = myPDS.PageCount.ToString();
        // The previous and next links get a URL only away from the first and last page, so on page
        // 1 of 3 only HyperLink3 points onward, to ?Page=2.
        if (!myPDS.IsFirstPage)
            HyperLink2.NavigateUrl = Request.CurrentExecutionFilePath + "?Page=" + Convert.ToString(cPage - 1);
        HyperLink1.NavigateUrl = "?Page=1";
        if (!myPDS.IsLastPage)
            HyperLink3.NavigateUrl = Request.CurrentExecutionFilePath + "?Page=" + Convert.ToString(cPage + 1);
        HyperLink4.NavigateUrl = "?Page=" + myPDS.PageCount.ToString();
        conn.Close();
        DataList2.DataSource = myPDS;
        DataList2.DataBind();
    }
}
