/*
 * Converts the stored admin password to the MD5.md5l form on a button click. CA reads pwd from the
 * first [admin] row and passes it to UP, which writes it back and then disables the button.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

public partial class UPData : System.Web.UI.Page
{
    OleDbConnection conn = ConnDb.CreateConnection();
    protected void Page_Load(object sender, EventArgs e)
    {
        
    }
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        CA();
    }
    void CA()
    {   
        OleDbCommand cmd = new OleDbCommand("select * from [admin]",conn);
        conn.Open();
        OleDbDataReader odr = cmd.ExecuteReader();
        odr.Read();
        string MyPWD = odr["pwd"].ToString();
        odr.Close();
        conn.Close();
        UP(MyPWD);
    }
    void UP(string MyPwd)
    {
        OleDbCommand cmd = new OleDbCommand("update [admin] set pwd=@Pwd ",conn);

        cmd.Parameters.Add(new OleDbParameter("@Pwd", OleDbType.VarChar, 100));
        // A value that already matches 32 lowercase hex characters is written unchanged, so a
        // second click does not hash a hash; any other value is passed through md5l. The update
        // has no WHERE clause, so every [admin] row receives this value.
        cmd.Parameters["@Pwd"].Value = System.Text.RegularExpressions.Regex.IsMatch(MyPwd, "^[0-9a-f]{32}$") ? MyPwd : MD5.md5l(MyPwd);
        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();
        LinkButton1.Enabled = false;
        LinkButton1.Text = "升级成功~~请删除本文件~~";
    }
}
