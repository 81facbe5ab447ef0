<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Admin_Login.aspx.cs" Inherits="Admin_Login" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>管理登陆 [DTT V2.0]</title></head>
<body>
    <form id="form1" runat="server">
        用户名：<asp:TextBox ID="TextBox1" runat="server" /><br />
        密　码：<asp:TextBox ID="TextBox2" runat="server" TextMode="Password" /><br />
        <asp:LinkButton ID="LinkButton1" runat="server" OnClick="LinkButton1_Click">登陆</asp:LinkButton>
    </form>
</body>
</html>
