<%@ Page Language="C#" AutoEventWireup="true" CodeFile="UPData.aspx.cs" Inherits="UPData" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>升级 [DTT V2.0]</title></head>
<body>
    <form id="form1" runat="server">
        <asp:LinkButton ID="LinkButton1" runat="server" OnClick="LinkButton1_Click">把管理员密码升级为MD5</asp:LinkButton>
    </form>
</body>
</html>
