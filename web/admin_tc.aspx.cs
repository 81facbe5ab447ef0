/*
 * Logs the admin out by removing the session entry and setting the DttAdminCookies cookie to "No",
 * the two markers every YZ check reads, then returns to the login page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class admin_tc : System.Web.UI.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {
        Session.Remove("DttAdminCookies");
        Response.Cookies["DttAdminCookies"].Value = "No";
        Response.Write("<script>alert('退出登陆成功!');top.location='admin_login.aspx';</script>");
    }
}
