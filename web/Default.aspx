<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" CodeFile="_Default.aspx.cs" Inherits="_Default" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>最新大头帖</h3>
    <asp:DataList ID="DataList2" runat="server" RepeatDirection="Horizontal">
        <ItemTemplate><a href='ddt_xx.aspx?id=<%# Eval("myid") %>'><img src='image_photo/<%# Eval("imgname") %>' width="100" /><br /><%# HttpUtility.HtmlEncode(Eval("name")) %></a></ItemTemplate>
    </asp:DataList>
    <h3>人气大头帖</h3>
    <asp:DataList ID="DataList3" runat="server" RepeatDirection="Horizontal">
        <ItemTemplate><a href='ddt_xx.aspx?id=<%# Eval("myid") %>'><img src='image_photo/<%# Eval("imgname") %>' width="100" /><br /><%# HttpUtility.HtmlEncode(Eval("name")) %></a></ItemTemplate>
    </asp:DataList>
    <h3>评论最多</h3>
    <asp:DataList ID="DataList4" runat="server" RepeatDirection="Horizontal">
        <ItemTemplate><a href='ddt_xx.aspx?id=<%# Eval("myid") %>'><img src='image_photo/<%# Eval("imgname") %>' width="100" /><br /><%# HttpUtility.HtmlEncode(Eval("name")) %></a></ItemTemplate>
    </asp:DataList>
</asp:Content>
