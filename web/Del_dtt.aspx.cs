/*
 * Deletes one picture for a logged-in admin. After the YZ login check it removes the image file
 * named by the name query value from image_photo, deletes the img row whose myid is the id query
 * value, and deletes that picture's img_pl comments. It then shows an alert and sends the top
 * window back to admin_main.aspx. Each database step opens and closes the shared connection on its
 * own, so the steps run as separate statements.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

public partial class Del_dtt : System.Web.UI.Page
{
    OleDbConnection conn = ConnDb.CreateConnection();
    protected void Page_Load(object sender, EventArgs e)
    {
        YZ();
        DelWJ();
        DelDb();
        DelPl();
        Response.Write("<script>alert('删除成功!');top.location='admin_main.aspx';</script>");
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

    void DelWJ()
    {
        //取虚拟路径
        string WeiZhi = Request.ApplicationPath;
        //获得物理路径
        string PhysicalPath = Server.MapPath(WeiZhi);
        //文件路径
        string BaseDir = System.IO.Path.GetFullPath(PhysicalPath + "\\image_photo\\");
        // GetFullPath resolves segments such as "..". For the name "a.jpg", MyPath is BaseDir
        // followed by a.jpg, while a name that resolves above image_photo fails the StartsWith
        // test.
        string MyPath = System.IO.Path.GetFullPath(BaseDir + Request.QueryString["name"]);
        if (!MyPath.StartsWith(BaseDir, StringComparison.OrdinalIgnoreCase))
        {
            // Returning here skips only the file deletion; DelDb and DelPl still remove the
            // database rows afterwards.
            return;
        }
        System.IO.File.Delete(MyPath);
    }

    void DelDb()
    {
        OleDbCommand cmd = new OleDbCommand("delete from img where myid=@myid", conn);
        cmd.Parameters.Add(new OleDbParameter("@myid", OleDbType.Integer));
        cmd.Parameters["@myid"].Value = Request.QueryString["id"];
        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();
    }

    void DelPl()
    {
        OleDbCommand cmd = new OleDbCommand("delete from img_pl where imgid=@imgid", conn);
        cmd.Parameters.Add(new OleDbParameter("@imgid", OleDbType.Integer));
        cmd.Parameters["@imgid"].Value = Request.QueryString["id"];
        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();
    }
}
