/*
 * Changes the admin password for a logged-in admin. LinkButton1_Click first checks that some
 * [admin] row stores the md5l value of the old password typed in TextBox1. Only then does UPPWD
 * store the md5l value of TextBox3 and log the admin out, so the new password has to be used at
 * the next login.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

public partial class admin_pwd : System.Web.UI.Page
{
    OleDbConnection conn = ConnDb.CreateConnection();
    protected void Page_Load(object sender, EventArgs e)
    {
        YZ();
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
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        conn.Open();
        // The check matches on pwd alone, without a name, so any row holding that hash passes.
        OleDbCommand cmd = new OleDbCommand("Select * From [admin]  Where ([pwd]=@pwd)", conn);
        cmd.Parameters.Add(new OleDbParameter("@pwd", OleDbType.VarChar, 50));
        cmd.Parameters["@pwd"].Value = MD5.md5l(TextBox1.Text);
        OleDbDataReader odr = cmd.ExecuteReader();
        if (odr.Read())
        {
            odr.Close();
            conn.Close();
            UPPWD();
        }
        else
        {
            odr.Close();
            conn.Close();
            Response.Write("<script>alert('原密码输入错误请重新输入!!');</script>");
        }
        odr.Close();
        conn.Close();
    }

    void UPPWD()
    {
        // With no WHERE clause, every [admin] row gets the new hash.
        OleDbCommand cmd = new OleDbCommand("update [admin] set [pwd]=@pwd", conn);
        cmd.Parameters.Add(new OleDbParameter("@pwd", OleDbType.VarChar, 50));
        cmd.Parameters["@pwd"].Value = MD5.md5l(TextBox3.Text);
        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();
        // Clearing both the session entry and the cookie makes the YZ check on every admin page
        // reject the old login.
        Session.Remove("DttAdminCookies");
        Response.Cookies["DttAdminCookies"].Value = "No";
        Response.Write("<script>alert('修改密码成功!请重新登陆!');top.location='admin_login.aspx';</script>");
    }
}
