/*
 * Shows one image chosen by the id query value, its comments, and a form to add a comment. It
 * keeps the image's view count (dj) and comment count (pl) in the img table. Page_Load reads the
 * image row into labels and the mydj field, binds the comments, then raises the view count on a
 * first request. UPDJ and UPPL start from values that XXXinXi loaded, so that order matters. A
 * comment postback runs Page_Load again before LinkButton3_Click, so myid and Label5 hold current
 * data for the insert and the count update.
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

public partial class ImageDetailPage : System.Web.UI.Page
{
    /// <summary>
    /// Both are filled during Page_Load on every request: mydj from the row read in XXXinXi, and
    /// myid from the id query value.
    /// </summary>
    string mydj, myid;
    protected void Page_Load(object sender, EventArgs e)
    {

        XXXinXi();
        PLList();
        // Only a first request counts as a view, so posting a comment does not raise dj.
        if (!IsPostBack)
            UPDJ();

        myid = SQLZR.DelSQLStr(Request.QueryString["id"]);
    }
    OleDbConnection conn = ConnDb.CreateConnection();
    private void XXXinXi()
    {
        OleDbCommand cmd = new OleDbCommand("select * from img where myid=@myid", conn);
        // OleDb binds parameters by position, not by name, so they are added in the order their
        // placeholders appear in the SQL.
        cmd.Parameters.Add(new OleDbParameter("@myid", OleDbType.Integer));
        cmd.Parameters["@myid"].Value = SQLZR.DelSQLStr(Request.QueryString["id"]);
        conn.Open();
        OleDbDataReader dr = cmd.ExecuteReader();
        dr.Read();
        Title = dr["name"].ToString() + "的大头帖 [DTT V2.0]";
        // Name and remark are HTML-encoded for display, while mydj keeps the raw view count for
        // UPDJ.
        Label1.Text = HttpUtility.HtmlEncode(dr["name"].ToString());
        mydj = dr["dj"].ToString();
        Label5.Text = dr["pl"].ToString();
        Literal1.Text = HttpUtility.HtmlEncode(dr["bz"].ToString());
        Image1.ImageUrl = "image_photo/" + dr["imgname"].ToString();
        dr.Close();
        conn.Close();
    }
    private void PLList()
    {
        OleDbDataAdapter myda = new OleDbDataAdapter("select * from img_pl where imgid=@imgid ORDER BY time DESC", conn);
        myda.SelectCommand.Parameters.Add(new OleDbParameter("@imgid", OleDbType.Integer));
        myda.SelectCommand.Parameters["@imgid"].Value = SQLZR.DelSQLStr(Request.QueryString["id"]);
        DataSet myds = new DataSet();
        myda.Fill(myds, "Newstable");
        DataGrid1.DataSource = myds.Tables["Newstable"].DefaultView;
        DataGrid1.DataBind();
    }
    protected void LinkButton3_Click(object sender, EventArgs e)
    {
        OleDbCommand cmd = new OleDbCommand("insert into img_pl(imgid,name,nr,ip)values(@imgid,@name,@nr,@ip)", conn);
        cmd.Parameters.Add(new OleDbParameter("@imgid", OleDbType.VarChar, 50));
        cmd.Parameters["@imgid"].Value = myid;
        cmd.Parameters.Add(new OleDbParameter("@name", OleDbType.VarChar, 50));
        cmd.Parameters["@name"].Value = TextBox1.Text;
        cmd.Parameters.Add(new OleDbParameter("@nr", OleDbType.VarChar, 5000));
        cmd.Parameters["@nr"].Value = TextBox2.Text;
        cmd.Parameters.Add(new OleDbParameter("@ip", OleDbType.VarChar, 5000));
        cmd.Parameters["@ip"].Value = this.Page.Request.UserHostAddress;
        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();
        UPPL();
        // After the alert, the script sends the browser to ddt_xx.aspx with the same id, encoded
        // for use both in a URL and in a JavaScript string.
        Response.Write("<script   language='javascript'>alert('发表评论成功！');location='ddt_xx.aspx?id=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(SQLZR.DelSQLStr(Request.QueryString["id"]))) + "'</script>");
    }
    private void UPDJ()
    {
        // Adds one to the count read in XXXinXi, so a stored dj of 41 is shown and saved as 42. A
        // blank or non-numeric value makes Convert throw.
        int DJ = Convert.ToInt32(mydj) + 1;
        Label2.Text = DJ.ToString();
        OleDbCommand cmd = new OleDbCommand("update img set dj=@dj where myid=@myid", conn);
        cmd.Parameters.Add(new OleDbParameter("@dj", OleDbType.Integer, 8));
        cmd.Parameters["@dj"].Value = DJ;
        cmd.Parameters.Add(new OleDbParameter("@myid", OleDbType.Integer));
        cmd.Parameters["@myid"].Value = SQLZR.DelSQLStr(Request.QueryString["id"]);
        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();
    }
    private void UPPL()
    {
        // Label5 still holds the pl value read in this postback's Page_Load, so the new comment
        // raises it by one, for instance from 3 to 4.
        int PL = Convert.ToInt32(Label5.Text) + 1;
        OleDbCommand cmd = new OleDbCommand("update img set pl=@pl where myid=@myid", conn);
        cmd.Parameters.Add(new OleDbParameter("@pl", OleDbType.Integer, 8));
        cmd.Parameters["@pl"].Value = PL;
        cmd.Parameters.Add(new OleDbParameter("@myid", OleDbType.Integer));
        cmd.Parameters["@myid"].Value = SQLZR.DelSQLStr(Request.QueryString["id"]);
        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();
    }
    protected string IP_FormatCaption(object caption)
    {
        string strIP;

        strIP = caption.ToString();
        int lastPos;

        lastPos = strIP.LastIndexOf(".");
        if (lastPos < 0)
            return strIP;

        return strIP.Remove(lastPos) + ".*";
    }
}
