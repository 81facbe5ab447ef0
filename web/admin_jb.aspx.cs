/*
 * Lets a logged-in admin view and edit the site settings held in the Install table. On the first
 * load, CA copies six columns of the first Install row into TextBox1 to TextBox6. Button1 only
 * empties the boxes on the page, while Button2 writes all six boxes back with one UPDATE and then
 * reloads the page through a script. The MasterPage links and labels read these same columns.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

public partial class admin_jb : System.Web.UI.Page
{
    OleDbConnection conn = ConnDb.CreateConnection();
    protected void Page_Load(object sender, EventArgs e)
    {
        YZ();
        CA();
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

    void CA()
    {
        // The boxes are filled only when the page is not posting back. Because Page_Load runs
        // before the click handler, this keeps the admin's typed values in place when Button2
        // posts.
        if (Page.IsPostBack == false)
        {
            OleDbCommand cmd = new OleDbCommand("select * from Install", conn);
            conn.Open();
            OleDbDataReader odr = cmd.ExecuteReader();
            odr.Read();

            TextBox1.Text = odr["wzname"].ToString();
            TextBox2.Text = odr["wzurl"].ToString();
            TextBox3.Text = odr["wzltname"].ToString();
            TextBox4.Text = odr["wzlturl"].ToString();
            TextBox5.Text = odr["zzemail"].ToString();
            TextBox6.Text = odr["zzqq"].ToString();

            odr.Close();
            conn.Close();
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // Nothing is saved here; the stored settings change only if Button2 is clicked afterwards.
        TextBox1.Text = "";
        TextBox2.Text = "";
        TextBox3.Text = "";
        TextBox4.Text = "";
        TextBox5.Text = "";
        TextBox6.Text = "";
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        // The UPDATE has no WHERE clause, so every Install row receives the values. OleDb matches
        // parameters by position, so the Add calls must stay in the same order as the placeholders
        // in the SQL.
        OleDbCommand cmd = new OleDbCommand("update Install set wzname=@wzname,wzurl=@wzurl,wzltname=@wzltname,wzlturl=@wzlturl,zzemail=@zzemail,zzqq=@zzqq", conn);

        cmd.Parameters.Add(new OleDbParameter("@wzname", OleDbType.VarChar, 500));
        cmd.Parameters["@wzname"].Value = TextBox1.Text;

        cmd.Parameters.Add(new OleDbParameter("@wzurl", OleDbType.VarChar, 500));
        cmd.Parameters["@wzurl"].Value = TextBox2.Text;

        cmd.Parameters.Add(new OleDbParameter("@wzltname", OleDbType.VarChar, 500));
        cmd.Parameters["@wzltname"].Value = TextBox3.Text;

        cmd.Parameters.Add(new OleDbParameter("@wzlturl", OleDbType.VarChar, 500));
        cmd.Parameters["@wzlturl"].Value = TextBox4.Text;

        cmd.Parameters.Add(new OleDbParameter("@zzemail", OleDbType.VarChar, 500));
        cmd.Parameters["@zzemail"].Value = TextBox5.Text;

        cmd.Parameters.Add(new OleDbParameter("@zzqq", OleDbType.VarChar, 500));
        cmd.Parameters["@zzqq"].Value = TextBox6.Text;

        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();

        // Reloading admin_jb.aspx as a fresh request lets CA read the saved values back into the
        // boxes.
        Response.Write("<script>alert('修改基本资料成功!');top.location='admin_jb.aspx';</script>");
    }
}
