<%@ Page Language="C#" AutoEventWireup="true" CodeFile="admin_pwd.aspx.cs" Inherits="admin_pwd" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>修改密码 [DTT V2.0]</title></head>
<body>
    <form id="form1" runat="server">
        原密码：<asp:TextBox ID="TextBox1" runat="server" TextMode="Password" /><br />
        新密码：<asp:TextBox ID="TextBox3" runat="server" TextMode="Password" /><br />
        <asp:LinkButton ID="LinkButton1" runat="server" OnClick="LinkButton1_Click">修改密码</asp:LinkButton>
    </form>
</body>
</html>
