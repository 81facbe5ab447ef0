<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Admin_Main_xx.aspx.cs" Inherits="Admin_Main_xx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
    <a href="admin_Main.aspx">返回列表</a>
    <h3><asp:Label ID="Label1" runat="server" /></h3>
    <asp:Image ID="Image1" runat="server" /><br />
    浏览：<asp:Label ID="Label2" runat="server" />次 评论：<asp:Label ID="Label5" runat="server" />条 IP：<asp:Label ID="Label6" runat="server" /><br />
    <asp:Literal ID="Literal1" runat="server" />
    <asp:DataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="false" ShowHeader="false">
        <Columns><asp:TemplateColumn><ItemTemplate>
            <%# HttpUtility.HtmlEncode(Eval("name")) %> [<%# Eval("ip") %>] <%# Eval("time") %><br /><%# HttpUtility.HtmlEncode(Eval("nr")) %>
            <a href='Del_plok.aspx?id=<%# Eval("id") %>&XXID=<%# XXID %>&PLS=<%# PLS %>'>删除</a>
        </ItemTemplate></asp:TemplateColumn></Columns>
    </asp:DataGrid>
</body>
</html>
