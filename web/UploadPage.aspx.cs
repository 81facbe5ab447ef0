/*
 * Records an image file, named by the filename query value, as a new img row with the visitor's
 * name, remark and address. It also previews that file on load. Button1 does the insert and then
 * sends the browser to gd.aspx after an alert. Button2 goes back to Default.aspx without saving.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Web.SessionState;

public partial class UploadPage : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Image1.ImageUrl = "image_photo/" + Request.QueryString["filename"];
        webtitle();
    }
     /// <summary>
     /// Uses the wzname column of the first Install row as the title prefix.
     /// </summary>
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
    protected void Button2_Click(object sender, EventArgs e)
    {
        Response.Redirect("Default.aspx");
    }
    OleDbConnection conn = ConnDb.CreateConnection();
    protected void Button1_Click(object sender, EventArgs e)
    {
        // Parameters are added in placeholder order because OleDb matches them by position. The
        // filename comes from the query string, the same value shown in Image1.
        OleDbCommand cmd = new OleDbCommand("insert into img(imgname,name,bz,ip)values(@imgname,@name,@bz,@ip)", conn);
        cmd.Parameters.Add(new OleDbParameter("@imgname", OleDbType.VarChar, 50));
        cmd.Parameters["@imgname"].Value = Request.QueryString["filename"];
        cmd.Parameters.Add(new OleDbParameter("@name", OleDbType.VarChar, 50));
        cmd.Parameters["@name"].Value = TextBox1.Text;
        cmd.Parameters.Add(new OleDbParameter("@bz", OleDbType.VarChar, 5000));
        cmd.Parameters["@bz"].Value = TextBox2.Text;
        cmd.Parameters.Add(new OleDbParameter("@ip", OleDbType.VarChar, 5000));
        cmd.Parameters["@ip"].Value = this.Page.Request.UserHostAddress;
        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();
        Response.Write("<script   language='javascript'>alert('上传成功!点击确定返回列表页!');location='gd.aspx'</script>");
    }
}
