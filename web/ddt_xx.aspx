<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" CodeFile="ImageDetailPage.aspx.cs" Inherits="ImageDetailPage" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3><asp:Label ID="Label1" runat="server" /></h3>
    <asp:Image ID="Image1" runat="server" /><br />
    浏览：<asp:Label ID="Label2" runat="server" />次 评论：<asp:Label ID="Label5" runat="server" />条<br />
    <asp:Literal ID="Literal1" runat="server" />
    <asp:DataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="false" ShowHeader="false">
        <Columns><asp:TemplateColumn><ItemTemplate>
            <%# HttpUtility.HtmlEncode(Eval("name")) %> [<%# IP_FormatCaption(Eval("ip")) %>] <%# Eval("time") %><br /><%# HttpUtility.HtmlEncode(Eval("nr")) %>
        </ItemTemplate></asp:TemplateColumn></Columns>
    </asp:DataGrid>
    昵称：<asp:TextBox ID="TextBox1" runat="server" /><br />
    评论：<asp:TextBox ID="TextBox2" runat="server" TextMode="MultiLine" /><br />
    <asp:LinkButton ID="LinkButton3" runat="server" OnClick="LinkButton3_Click">发表评论</asp:LinkButton>
</asp:Content>
