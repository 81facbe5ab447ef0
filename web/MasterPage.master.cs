/*
 * Fills the master page's shared links and labels from the first row of the Install table. The
 * site URL goes on HyperLink1, the wzltname text and wzlturl link on HyperLink2, and zzemail and
 * zzqq on two labels. admin_jb edits these same columns.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

public partial class MasterPage : System.Web.UI.MasterPage
{
    OleDbConnection conn = ConnDb.CreateConnection();
    protected void Page_Load(object sender, EventArgs e)
    {
        OleDbCommand cmd = new OleDbCommand("select * from Install", conn);
        conn.Open();
        OleDbDataReader odr = cmd.ExecuteReader();
        odr.Read();

        HyperLink1.NavigateUrl = odr["wzurl"].ToString();
        HyperLink2.Text = odr["wzltname"].ToString();
        HyperLink2.NavigateUrl = odr["wzlturl"].ToString();

        Label1.Text = odr["zzemail"].ToString();
        Label2.Text = odr["zzqq"].ToString();

        odr.Close();
        conn.Close();
    }
}
