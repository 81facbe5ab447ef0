/*
 * Deletes a single comment for a logged-in admin and keeps the picture's comment counter in step.
 * The img_pl row is chosen by the id query value. UPPL then writes PLS minus one into img.pl for
 * the picture XXID, and a script sends the top window back to that picture's Admin_Main_xx page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

public partial class Del_plok : System.Web.UI.Page
{
    OleDbConnection conn = ConnDb.CreateConnection();
    protected void Page_Load(object sender, EventArgs e)
    {
        YZ();
        OleDbCommand cmd = new OleDbCommand("delete from img_pl where id=@id", conn);
        cmd.Parameters.Add(new OleDbParameter("@id", OleDbType.Integer));
        cmd.Parameters["@id"].Value = Request.QueryString["id"];
        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();
        UPPL();
        // XXID is URL-encoded and then escaped for JavaScript, so it fits inside the single-quoted
        // location literal.
        Response.Write("<script>alert('删除成功!');top.location='Admin_Main_xx.aspx?id=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Request.QueryString["XXID"])) + "';</script>");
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

    void UPPL()
    {
        // The new count comes from the PLS query value, not from counting rows. PLS=5 writes 4,
        // and a missing PLS converts to 0 and writes -1.
        int PL = Convert.ToInt32(Request.QueryString["PLS"]) - 1;

        // OleDb fills placeholders by position, so @pl must be added before @myid to match their
        // order in the SQL.
        OleDbCommand odc = new OleDbCommand("update img set pl=@pl where myid=@myid", conn);
        odc.Parameters.Add(new OleDbParameter("@pl", OleDbType.Integer, 8));
        odc.Parameters["@pl"].Value = PL;
        odc.Parameters.Add(new OleDbParameter("@myid", OleDbType.Integer));
        odc.Parameters["@myid"].Value = Request.QueryString["XXID"];
        conn.Open();
        odc.ExecuteNonQuery();
        conn.Close();
    }
}
