/*
 * Shows one picture record and its comments to a logged-in admin. Page_Load runs YZ first, then
 * reads the img row whose myid equals the id query value into the labels and the image. It then
 * binds that picture's img_pl rows to DataGrid1, newest first.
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

public partial class Admin_Main_xx : System.Web.UI.Page
{
    OleDbConnection conn = ConnDb.CreateConnection();
    /// <summary>
    /// XXID holds the raw id query value; PLS holds the pl column text, which is copied from Label5
    /// at the end of XXXinXi.
    /// </summary>
    public string XXID, PLS;
    protected void Page_Load(object sender, EventArgs e)
    {
        YZ();
        XXID = Request.QueryString["id"];
        XXXinXi();
        PLList();
    }
    void YZ()
    {
        // The login counts as missing if the cookie is absent, empty or "No", or if the session
        // entry is absent. Response.End then stops the page, so nothing after YZ runs.
        if (Request.Cookies["DttAdminCookies"] == null || Request.Cookies["DttAdminCookies"].Value == "" || Request.Cookies["DttAdminCookies"].Value == "No" || Session["DttAdminCookies"] == null)
        {
            Response.Cookies["DttAdminCookies"].Value = "No";
            Response.Write("<script>alert('登陆超时或您还没有登陆!请重新登陆!');top.location='admin_login.aspx';</script>");
            Response.End();
        }
    }

    void XXXinXi()
    {
        OleDbCommand cmd = new OleDbCommand("select * from img where myid=@myid", conn);
        cmd.Parameters.Add(new OleDbParameter("@myid", OleDbType.Integer));
        cmd.Parameters["@myid"].Value = Request.QueryString["id"];
        conn.Open();
        OleDbDataReader odr = cmd.ExecuteReader();
        // If no row has that myid, the column reads below throw, because the reader has no current
        // row.
        odr.Read();
        this.Title = "管理" + odr["name"].ToString() + "的大头帖 [DTT V2.0]";
        Label1.Text = HttpUtility.HtmlEncode(odr["name"].ToString());
        Label2.Text = odr["dj"].ToString();
        Label5.Text = odr["pl"].ToString();
        Literal1.Text = HttpUtility.HtmlEncode(odr["bz"].ToString());
        // The imgname value is joined under image_photo, the same folder that Del_dtt deletes
        // files from.
        Image1.ImageUrl = "image_photo/" + odr["imgname"].ToString();
        Label6.Text = odr["IP"].ToString();
        odr.Close();
        conn.Close();
        PLS = Label5.Text;
    }

    void PLList()
    {
        // The single @imgid value fills the one placeholder, and the comment rows are ordered by
        // their time column, newest first.
        OleDbDataAdapter da = new OleDbDataAdapter("select * from img_pl where imgid=@imgid ORDER BY time DESC", conn);
        da.SelectCommand.Parameters.Add(new OleDbParameter("@imgid", OleDbType.Integer));
        da.SelectCommand.Parameters["@imgid"].Value = Request.QueryString["id"];
        DataSet ds = new DataSet();
        da.Fill(ds, "Newstable");
        DataGrid1.DataSource = ds.Tables["Newstable"].DefaultView;
        DataGrid1.DataBind();
    }
}
