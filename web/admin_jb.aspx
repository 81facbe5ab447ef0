<%@ Page Language="C#" AutoEventWireup="true" CodeFile="admin_jb.aspx.cs" Inherits="admin_jb" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>基本设置 [DTT V2.0]</title></head>
<body>
    <form id="form1" runat="server">
        网站名称：<asp:TextBox ID="TextBox1" runat="server" /><br />
        网站地址：<asp:TextBox ID="TextBox2" runat="server" /><br />
        论坛名称：<asp:TextBox ID="TextBox3" runat="server" /><br />
        论坛地址：<asp:TextBox ID="TextBox4" runat="server" /><br />
        站长邮箱：<asp:TextBox ID="TextBox5" runat="server" /><br />
        站长QQ：<asp:TextBox ID="TextBox6" runat="server" /><br />
        <asp:Button ID="Button1" runat="server" Text="清空" OnClick="Button1_Click" />
        <asp:Button ID="Button2" runat="server" Text="保存" OnClick="Button2_Click" />
    </form>
</body>
</html>
