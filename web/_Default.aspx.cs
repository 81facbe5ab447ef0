/*
 * Builds the home page from three five-row views of the img table: newest by addtime, most viewed
 * by dj and most commented by pl. It also sets a title from the Install table. Each list method
 * runs its own query through the shared connection and binds a separate DataList.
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


public partial class _Default : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        webtitle();
        NewDataList();
        DJDataList();
        PLDataList();
    }
     private void webtitle()
    {
        OleDbCommand cmd = new OleDbCommand("select * from Install", conn);
        conn.Open();
        OleDbDataReader dr = cmd.ExecuteReader();
        dr.Read();
        Title = dr["wzname"].ToString() + "[DTT V2.0]";
        dr.Close();
        conn.Close();
    }
    OleDbConnection conn = ConnDb.CreateConnection();
    private void NewDataList()
    {
        // Fill opens and closes the shared connection itself. A page size of 5 with no page index
        // set means only the first five rows are bound, even if TOP returns extra rows on a tie in
        // the sort column.
        OleDbDataAdapter myda = new OleDbDataAdapter("select Top 5 * from img  ORDER BY addtime DESC", conn);
        DataSet myds = new DataSet();
        myda.Fill(myds);
        PagedDataSource myPDS = new PagedDataSource();
        myPDS.DataSource = myds.Tables[0].DefaultView;
        myPDS.AllowPaging = true;
        myPDS.PageSize = 5;
        DataList2.DataSource = myPDS;
        DataList2.DataBind();

    }
    private void DJDataList()
    {
        // Works like NewDataList but is ordered by view count dj and bound to DataList3.
        OleDbDataAdapter myda = new OleDbDataAdapter("select Top 5 * from img  ORDER BY dj DESC", conn);
        DataSet myds = new DataSet();
        myda.Fill(myds);
        PagedDataSource myPDS = new PagedDataSource();
        myPDS.DataSource = myds.Tables[0].DefaultView;
        myPDS.AllowPaging = true;
        myPDS.PageSize = 5;
        DataList3.DataSource = myPDS;
        DataList3.DataBind();
    }
    private void PLDataList()
    {
        // Ordered by comment count pl and bound to DataList4.
        OleDbDataAdapter myda = new OleDbDataAdapter("select Top 5 * from img  ORDER BY pl DESC", conn);
        DataSet myds = new DataSet();
        myda.Fill(myds);
        PagedDataSource myPDS = new PagedDataSource();
        myPDS.DataSource = myds.Tables[0].DefaultView;
        myPDS.AllowPaging = true;
        myPDS.PageSize = 5;
        DataList4.DataSource = myPDS;
        DataList4.DataBind();
    }
}
