/*
 * Handles the admin login form: on click it looks for an [admin] row whose name equals the typed
 * name and whose pwd equals the MD5.md5l value of the typed password. A match sets both the
 * session entry and the cookie DttAdminCookies to "Yes" and goes to admin_Main.aspx. A miss
 * removes the session entry, sets the cookie to "No" and reloads the login page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

public partial class Admin_Login : System.Web.UI.Page
{
    OleDbConnection conn = ConnDb.CreateConnection();
    protected void Page_Load(object sender, EventArgs e)
    {
        
    }
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        conn.Open();
        OleDbCommand cmd = new OleDbCommand("Select * From [admin]  Where ([name] = @name) And ([pwd]=@pwd)", conn);
        cmd.Parameters.Add(new OleDbParameter("@name", OleDbType.VarChar, 50));
        cmd.Parameters["@name"].Value = this.TextBox1.Text;
        cmd.Parameters.Add(new OleDbParameter("@pwd", OleDbType.VarChar, 50));
        // The stored pwd column is compared with the md5l output, so stored passwords must already
        // be in that same form for any login to match.
        cmd.Parameters["@pwd"].Value = MD5.md5l(this.TextBox2.Text);
        OleDbDataReader odr = cmd.ExecuteReader();
        if (odr.Read())
        {
            odr.Close();
            conn.Close();

            // Both markers are needed, because the YZ check on each admin page rejects a request
            // when either the session entry or the cookie is missing.
            Session["DttAdminCookies"] = "Yes";
            Response.Cookies["DttAdminCookies"].Value = "Yes";
            Response.Redirect("admin_Main.aspx");
        }
        else
        {
            odr.Close();
            conn.Close();

            Session.Remove("DttAdminCookies");
            Response.Cookies["DttAdminCookies"].Value = "No";
            Response.Redirect("admin_login.aspx");
        }
        odr.Close();
        conn.Close();
    }
}
